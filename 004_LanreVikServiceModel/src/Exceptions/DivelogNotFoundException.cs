/*
 * Exception whose message always begins with "Dive log not found".
 */
using System;

namespace LanreVik.ServiceModel.Exceptions;

public class DivelogNotFoundException : Exception
{
    private const string errorMessage = "Dive log not found";

    public DivelogNotFoundException()
        : base(errorMessage)
    {
    }

    /// <summary>
    /// Appends the detail in parentheses, so "x" gives the message "Dive log not found (x)".
    /// </summary>
    public DivelogNotFoundException(string message)
        : base(string.Format("{0} ({1})", errorMessage, message))
    {
    }
}
