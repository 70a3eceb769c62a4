/*
 * Parameterless exception with a fixed message, since no company was found to name.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class SystemCompanyNotFoundException : Exception
    {
        public SystemCompanyNotFoundException() : base("No company marked as \"SystemCompany\" found")
        {
        }
    }
}
