/*
 * Exception whose message lists the company id, the provider and the MailingLists value for which
 * no mailing list id could be determined.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class InvalidMailingListException : Exception
    {
        public InvalidMailingListException(int idCompany, string provider, DTO.MailingLists mailingList)
            : base($"Could not determine the mailinglistID for company {idCompany}, provider {provider} and mailingList {mailingList}")
        {
        }
    }
}
