/*
 * Exception whose message reports that the given customer's account is already terminated.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class CustomerAccountAlreadyTerminatedException : Exception
    {
        public CustomerAccountAlreadyTerminatedException(int idCustomer) : base($"The account for customer {idCustomer} is already terminated.")
        {
        }
    }
}
