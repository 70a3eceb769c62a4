/*
 * Lighter customer log entry without additional data, origin, data type or visibility fields. It
 * has the same computed CustomerName rule as CustomerLogForSelect.
 */
using System;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class CustomerLogSmall : IHasId<int>
    {
        public int Id { get; set; }

        public int IdCompany { get; set; }

        public int IdCustomer { get; set; }

        public string EventCode { get; set; }

        public int? IdAdvertisement { get; set; }

        public int? IdUser { get; set; }

        public DateTime LogDate { get; set; }

        public string Details { get; set; }

        public string AdvertisementTitle { get; set; }

        public string CustomerDisplayName { get; set; }

        public string CustomerEmail { get; set; }

        /// <summary>
        /// [Ignore] stops OrmLite from mapping this computed value to a column.
        /// </summary>
        [Ignore]
        public string CustomerName
        {
            get
            {
                // When both are null or empty the result is an empty string. When both are
                // present, display name D and email E give "D (E)".
                if (string.IsNullOrEmpty(CustomerDisplayName) && string.IsNullOrEmpty(CustomerEmail)) {
                    return "";
                }
                if (!string.IsNullOrEmpty(CustomerDisplayName) && !string.IsNullOrEmpty(CustomerEmail)) {
                    return CustomerDisplayName + " (" + CustomerEmail + ")";
                }
                else if (!string.IsNullOrEmpty(CustomerDisplayName))
                {
                    return CustomerDisplayName;
                }
                // Reached only with an empty display name and a non-empty email, so the email is
                // not returned.
                return CustomerDisplayName;
            }
        }

    }
}
