/*
 * Links a company to a group, carrying the company's name and city and an integer access level.
 */
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class CompanyGroup : IHasId<int>
    {
        public int Id { get; set; }

        public int IdCompany { get; set; }

        public int IdGroup { get; set; }

        public string CompanyName { get; set; }

        public string City { get; set; }

        public int AccessLevel { get; set; }

    }
}
