/*
 * Exception whose message always begins with "Spot not found".
 */
using System;

namespace LanreVik.ServiceModel.Exceptions
{
    public class SpotNotFoundException : Exception
    {
        private const string errorMessage = "Spot not found";

        public SpotNotFoundException() : base(errorMessage)
        {
        }

        /// <summary>
        /// Appends the detail in parentheses, so "x" gives the message "Spot not found (x)".
        /// </summary>
        public SpotNotFoundException(string message)
            : base(string.Format("{0} ({1})", errorMessage, message))
        {
        }

    }
}
