/*
 * Form-of-address record, keyed by an integer Id, with a description, short and long attention
 * lines and a letter opening.
 */
using System.Dynamic;
using ServiceStack;
using Obdalor.Common;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class Title : IHasId<int>
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string ShortAttention { get; set; }
        public string LongAttention { get; set; }
        public string LetterStart { get; set; }
    }
}
