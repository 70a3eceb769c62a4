/*
 * Exception whose message names the email of a user who is not active or is locked out.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class UserNotActiveException : Exception
    {
        public UserNotActiveException(string email) : base($"User with email {email} not active or locked out")
        {
        }
    }
}
