/*
 * Exception reporting a spot reference whose SpotChangeStateId differs from the single state or
 * the set of states expected.
 */
using System;
using System.Collections.Generic;

namespace LanreVik.ServiceModel.Exceptions
{
    public class InvalidSpotStateException : Exception
    {
        public InvalidSpotStateException(string reference, SpotChangeStateId expectedState, SpotChangeStateId actualState)
            : base($"Spot {reference} : expected state is {expectedState} but was {actualState}")
        {
        }

        /// <summary>
        /// Expected states are joined with " or ", so states A and B give "expected state is A or B
        /// but was C"; an empty list leaves that part blank.
        /// </summary>
        public InvalidSpotStateException(string reference, IEnumerable<SpotChangeStateId> expectedStates, SpotChangeStateId actualState)
            : base($"Spot {reference} : expected state is {string.Join(" or ", expectedStates)} but was {actualState}")
        {
        }
    }
}
