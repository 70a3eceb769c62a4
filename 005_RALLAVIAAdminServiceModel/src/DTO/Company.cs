using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// A company (tenant) of the back office; SaveCompany carries its fields.
    /// </summary>
    public class Company : IHasId<int>
    {
        public int Id { get; set; }

        public string CompanyName { get; set; }

        public string Code { get; set; }
    }
}
