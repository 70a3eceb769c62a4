/*
 * Exception whose message names the email of a user who may not log in through email.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class UserNotAllowedToLoginViaEmailActiveException : Exception
    {
        public UserNotAllowedToLoginViaEmailActiveException(string email) : base("User with email " + email + " ia not allowed to to loginb via email")
        {
        }
    }
}
