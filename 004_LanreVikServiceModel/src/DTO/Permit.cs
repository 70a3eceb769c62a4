/*
 * Permit identified by Reference, with its description held as TranslationText.
 */
using ServiceStack.Model;

namespace LanreVik.ServiceModel.DTO
{
   public class Permit
    {
        public string Reference { get; set; }
        public TranslationText Description { get; set; }
    }
}
