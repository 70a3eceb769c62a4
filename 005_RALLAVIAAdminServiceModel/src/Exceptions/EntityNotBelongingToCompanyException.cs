/*
 * Exception whose message names the entity type, its id and the company id it does not belong to.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class EntityNotBelongingToCompanyException : Exception
    {
        public EntityNotBelongingToCompanyException(string entityName, int id, int idCompany) : base($"{entityName} {id} does not belong to company {idCompany}")
        {
        }
    }
}
