/*
 * Extends the AuthUserSession from ServiceStack with lockout, password-change, last-login and
 * allowed-company data. It also derives two flags from the Permissions list of the session.
 */
using ServiceStack;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class UserSession : AuthUserSession
    {
        public bool IsLockedOut { get; set; }
        public bool NeedsPasswordChange { get; set; }
        public DateTime? LastLoginDate { get; set; }
        public List<AllowedCompany> AllowedCompanies { get; set; }
        public bool AllowViewingAllCompanies
        {
            get
            {
                // A null or empty Permissions list gives false without a lookup. Otherwise the
                // exact, case-sensitive string General.AllowViewingAllCompanies must appear in it.
                if (Permissions == null || Permissions.Count == 0) return false;

                return Permissions.Contains("General.AllowViewingAllCompanies");
            }
        }

        public bool IsSystemAdministrator
        {
            get
            {
                // The same check, for the exact string General.SystemAdministrator.
                if (Permissions == null || Permissions.Count == 0) return false;

                return Permissions.Contains("General.SystemAdministrator");
            }
        }
    }
}
