/*
 * Builds an Email from a company, text code, language and data object; extra values, template
 * code, reply-to and bcc are optional and default to null.
 */
using System.Collections.Generic;
using Obdalor.Common.DTO;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IEmailComposer
    {
        Email Compose(int idCompany, string code, int idLanguage, object data, Email.EmailAddress to, List<AdditionalValue> additionalValues = null, string templateCode = null, Email.EmailAddress replyTo = null, List<Email.EmailAddress> bcc = null);
    }
}
