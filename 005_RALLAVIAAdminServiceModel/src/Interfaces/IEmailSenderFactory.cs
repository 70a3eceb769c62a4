/*
 * Supplies an IEmailSender chosen by company id.
 */
using Obdalor.Common.Interfaces;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IEmailSenderFactory
    {
        IEmailSender GetEmailSender(int idCompany);
    }
}
