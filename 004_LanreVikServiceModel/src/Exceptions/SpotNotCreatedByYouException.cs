/*
 * Exception whose message names the spot reference and says the caller did not create it.
 */
using System;

namespace LanreVik.ServiceModel.Exceptions
{
    public class SpotNotCreatedByYouException : Exception
    {
        public SpotNotCreatedByYouException(string reference) : base($"Spot {reference} : is not created by you")
        {
        }
    }
}
