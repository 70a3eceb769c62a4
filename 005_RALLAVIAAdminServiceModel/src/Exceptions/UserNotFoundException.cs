/*
 * Exception whose message names the email address that matched no user.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class UserNotFoundException : Exception
    {
        public UserNotFoundException(string email) : base("User with email " + email + " not found")
        {
        }
    }
}
