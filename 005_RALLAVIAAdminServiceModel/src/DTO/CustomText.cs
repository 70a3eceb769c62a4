/*
 * Text of a given type for one company and language, in plain and HTML form with a subject. It
 * also carries the type's code and description, email and system-text flags, and a url.
 */
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class CustomText : IHasId<int>
    {
        public int Id { get; set; }

        public int IdCustomTextType { get; set; }

        public int IdCompany { get; set; }

        public int IdLanguage { get; set; }

        public string PlainText { get; set; }

        public string Html { get; set; }

        public string Subject { get; set; }

        public string CustomTextTypeCode { get; set; }

        public string CustomTextTypeDescription { get; set; }

        public bool IsEmail { get; set; }

        public bool IsSystemText { get; set; }

        public string Url { get; set; }
    }
}
