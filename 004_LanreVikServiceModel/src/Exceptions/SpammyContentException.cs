/*
 * Exception whose message is always the fixed text "Spammy content".
 */
using System;

namespace LanreVik.ServiceModel.Exceptions
{
    public class SpammyContentException : Exception
    {
        public SpammyContentException() : base("Spammy content")
        {
        }

    }
}
