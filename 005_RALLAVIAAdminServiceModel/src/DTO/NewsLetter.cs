/*
 * A newsletter owned by a company with its HTML body and description. SentOn is nullable, so a
 * newsletter can have no send time.
 */
using System;
using System.Dynamic;
using ServiceStack;
using Obdalor.Common;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class NewsLetter : IHasId<int>
    {
        public int Id { get; set; }
        public int IdCompany { get; set; }
        public string Description { get; set; }
        public DateTime? SentOn { get; set; }
        public string Html { get; set; }
    }
}
