/*
 * Adds a customer to a mailing list; IDisposable, so callers should dispose it after use.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using System;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IMailingListProvider : IDisposable
    {
        void AddToMailingList(Customer customer, MailingLists mailingList);
    }
}
