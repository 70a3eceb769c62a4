/*
 * Numeric codes for advertisement actions and states, bids, callback processing, customers,
 * mailing lists and termination reasons. Every value is set explicitly, so renumbering a member
 * changes what any stored or transmitted integer means.
 */
using Obdalor.Common;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// This is the only enum here with a zero member, so an unset field of this type reads as
    /// Undefined.
    /// </summary>
    public enum AdvertisementAction
    {
        Undefined = 0,
        Sell = 1,
        Trade = 2,
        RentTo = 3,
        LendTo = 4,
        GiveAway = 5,
        Buy = 6,
        RentFrom = 7,
        LendFrom = 8,
        Receive = 9,
    }

    /// <summary>
    /// No member is 0, so a default-initialized value of this type matches none of the names.
    /// </summary>
    public enum AdvertisementStates
    {
        ToBeConfirmed = 1,
        Confirmed = 2,
        Rejected = 3,
        Expired = 4,
        Success = 5,
        Deleted = 6,
        Reserved = 7,
        DeletedBeforeConfirmation = 8,
        ReAdded = 9,
        DeletedFromArchive = 10,
    }

    public enum BidState
    {
        Placed = 1,
        Accepted = 2,
        Rejected = 3,
        Withdrawn = 4,
    }

    /// <summary>
    /// Error is 9, leaving a gap after Processed = 2 that no member fills.
    /// </summary>
    public enum CallbackInstanceStatus
    {
        ToBeProcessed = 1,
        Processed = 2,
        Error = 9,
    }

    public enum CustomerStates
    {
        ToBeConfirmed = 1,
        Confirmed = 2, 
        Rejected = 3, //-- by administrator
        InactiveTerminated = 4, //-- by user himself
        InactiveNotConfirmed = 5, //-- user did not confirm email
        Invited = 6
    }

    public enum MailingLists
    {
        AllUsers = 1,
        Advertisers = 2
    }

    public enum TerminationReason
    {
        RequestedByCustomer = 1,
        EmailNotConfirmed = 2
    }
}
