/*
 * Exception whose message names the customer id and the CustomerStates value that the customer was
 * expected to have.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class InvalidCustomerStateException : Exception
    {
        public InvalidCustomerStateException(int idCustomer, CustomerStates expectedCustomerState)
            : base($"Customer {idCustomer} does not have the expected state {expectedCustomerState}") { }
    }
}
