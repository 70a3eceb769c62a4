/*
 * Exception carrying a fixed message about a missing password reset key.
 */
using System;

namespace RALLAVIA.Common.Exceptions
{
    public class PasswordResetKeyNotFoundException : Exception
	{
		public PasswordResetKeyNotFoundException()
            : base("Password Reset Key not found")
        {
		}
	}
}
