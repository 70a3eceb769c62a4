/*
 * Read shape of a customer log entry. AdditionalData is a raw string, and CustomerName is computed
 * from display name and email instead of being stored.
 */
using ServiceStack.Model;
using ServiceStack.DataAnnotations;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class CustomerLogForSelect : IHasId<int>
    {
        public int Id { get; set; }

        public int IdCompany { get; set; }

        public int IdCustomer { get; set; }

        public string EventCode { get; set; }

        public int? IdAdvertisement { get; set; }

        public int? IdUser { get; set; }

        public System.DateTime LogDate { get; set; }

        public string Details { get; set; }

        //bewust string en niet object, throws an exception in the client mapping as it looks for a class called object
        public string AdditionalData { get; set; }

        public string AdvertisementTitle { get; set; }

        public int? IdCompanyOrigin { get; set; }

        public int? IdCustomerLogDataType { get; set; }

        public string CustomerLogDataTypeCode { get; set; }

        public string CustomerDisplayName { get; set; }

        public string CustomerEmail { get; set; }

        /// <summary>
        /// [Ignore] keeps OrmLite from treating this computed name as a column.
        /// </summary>
        [Ignore]
        public string CustomerName
        {
            get
            {
                // The checks run in order: both empty, both present, then display name only, and
                // the first match decides the result.
                if (string.IsNullOrEmpty(CustomerDisplayName) && string.IsNullOrEmpty(CustomerEmail))
                {
                    return "";
                }
                // Example: display name D and email E give "D (E)", with the email in parentheses
                // after a space.
                if (!string.IsNullOrEmpty(CustomerDisplayName) && !string.IsNullOrEmpty(CustomerEmail))
                {
                    return CustomerDisplayName + " (" + CustomerEmail + ")";
                }
                else if (!string.IsNullOrEmpty(CustomerDisplayName))
                {
                    return CustomerDisplayName;
                }
                // Reached only when the display name is empty and the email is not, so the email
                // is not part of the result.
                return CustomerDisplayName;
            }
        }

        public bool VisibleForCustomer { get; set; }
        public bool VisibleForAdvertiser { get; set; }


    }
}
