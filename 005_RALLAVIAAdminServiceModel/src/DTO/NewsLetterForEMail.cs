/*
 * Newsletter content for email: id, description, HTML and an image list that is never null on
 * construction.
 */
using ServiceStack;
using System.Collections.Generic;
using static Obdalor.Common.CommonExtensions;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class NewsLetterForEMail
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string Html { get; set; }
        public List<NewsLetterImage> Images { get;  set; } = new List<NewsLetterImage>();
    }
}
