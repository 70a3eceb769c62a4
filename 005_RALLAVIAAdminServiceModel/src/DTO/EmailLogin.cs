/*
 * Links an email address and a salt value to the numeric id of a user.
 */
using System.Dynamic;
using ServiceStack;
using Obdalor.Common;
using ServiceStack.Text;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class EmailLogin
    {
        public string Email { get; set; }
        public string Salt { get; set; }
        public int IdUser { get; set; }
    }
}
