/*
 * Exception that passes the caller's message to Exception unchanged.
 */
using System;

namespace LanreVik.ServiceModel.Exceptions
{
    public class SpotChangeException : Exception
    {
        public SpotChangeException(string message) : base(message)
        {
        }
    }
}
