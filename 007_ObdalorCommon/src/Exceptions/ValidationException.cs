/*
 * Exception for validation failures; the two-argument constructor appends each detail message to
 * the main text on its own dash-prefixed line.
 */
using System;
using System.Collections.Generic;

namespace Obdalor.Common.Exceptions;

public class ValidationException(string message) : Exception(message)
{
    public List<string> Messages { get; set; }

    public ValidationException(string message, List<string> messages) : this(ConstructMessage(message, messages))
    {
    }

    /// <summary>
    /// Example: "Invalid" with ["a", "b"] yields "Invalid\n- a\n- b"; an empty list leaves the
    /// message unchanged.
    /// </summary>
    private static string ConstructMessage(string message, List<string> messages)
    {
        foreach(string m in messages)
        {
            message += "\n- " + m;
        }
        return message;
    }
}
