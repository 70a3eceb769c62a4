/*
 * Exception whose message names an entity, its id and the customer it does not belong to.
 */
using System;

namespace RALLAVIA.Common.Exceptions
{
    public class EntityNotBelongingToCustomerException : Exception
    {
        public EntityNotBelongingToCustomerException(string entityName, int id, int idCustomer)
            : base(string.Format("{0} {1} does not belong to customer {2}", entityName, id, idCustomer))
        {
        }
    }
}
