/*
 * Exception whose message names the bid id and the current and requested BidState values, printed
 * through the enum's ToString.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class BidStateInvalidException : Exception
    {
        public BidStateInvalidException(int id, BidState newState, BidState currentState)
            : base($"Cannot change state of bid {id} from {currentState} to {newState}")
        {
        }
    }
}
