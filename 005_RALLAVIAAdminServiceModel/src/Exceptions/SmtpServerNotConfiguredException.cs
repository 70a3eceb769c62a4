/*
 * Exception whose message names the company id that has no SMTP server configured.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class SmtpServerNotConfiguredException : Exception
    {

        public SmtpServerNotConfiguredException(int idCompany) : base($"SMTP Server not configured for company {idCompany}")
        {
        }
    }
}
