/*
 * The signed-in state returned for a user: an authentication flag, the user, permission names,
 * allowed companies and a system administrator flag.
 */
using System.Collections.Generic;
using System.Dynamic;
using ServiceStack;
using Obdalor.Common;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class Profile
    {
        public bool IsAuthenticated { get; set; }
        public User User { get; set; }
        public List<string> Permissions { get; set; }
        public List<AllowedCompany> AllowedCompanies { get; set; }
        public bool IsSystemAdministrator { get; set; }
    }
}
