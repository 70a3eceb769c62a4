/*
 * Parameterless exception with no message; only its type identifies it.
 */
using System;

namespace LanreVik.ServiceModel.Exceptions
{
    public class SomeException : Exception
    {
        public SomeException()
        {
        }
    }
}
