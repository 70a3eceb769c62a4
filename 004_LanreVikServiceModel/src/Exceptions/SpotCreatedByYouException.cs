/*
 * Exception whose message names the spot reference and says the caller cannot review a spot they
 * created.
 */
using System;

namespace LanreVik.ServiceModel.Exceptions
{
    public class SpotCreatedByYouException : Exception
    {
        public SpotCreatedByYouException(string reference) : base($"Spot {reference} : is created by you, you cannot review your own spot")
        {
        }
    }
}
