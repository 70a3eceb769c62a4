using System;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace LanreVik.Db
{
    /// <summary>
    /// Spot row in the spot_spot table. The lookup lists are text columns here; their translated
    /// items are linked through SpotTranslation.
    /// </summary>
    [Alias("spot_spot")]
    public class Spot : IHasId<int>
    {
        [AutoIncrement]
        public int Id { get; set; }

        [Index(Unique = true)]
        public string Reference { get; set; }

        [Default("{SYSTEM_UTC}")]
        public DateTime Created { get; set; }

        [Default("{SYSTEM_UTC}")]
        public DateTime Modified { get; set; }

        public string Name { get; set; }
        public double Lat { get; set; }
        public double Lng { get; set; }
        public string Tide { get; set; }
        public int StarCount { get; set; }
        public int StarVotes { get; set; }
        public string Access { get; set; }
        public string Current { get; set; }
        public string AvgVisibility { get; set; }
        public string Description { get; set; }
        public string Mapimageurl { get; set; }
        public string Address { get; set; }
        public string Visibility { get; set; }
        public string Kind { get; set; }
        public string Parking { get; set; }
        public string Suitabilities { get; set; }
        public string Facilities { get; set; }
        public string Depth { get; set; }
        public string Life { get; set; }
        public string Alert { get; set; }
        public string Remarks { get; set; }
        public string Bottom { get; set; }
        public string OtherRecreation { get; set; }
        public string Water { get; set; }
        public string Permit { get; set; }
        public bool Active { get; set; }
        public bool Premium { get; set; }
        public bool Prohibited { get; set; }
        public bool Deleted { get; set; }
        public string CountryCode { get; set; }
        public int? TerritoryId { get; set; }
        public int? CreatorId { get; set; }

        [References(typeof(SpotChangeState))]
        public int SpotChangeStateId { get; set; }
    }

    /// <summary>
    /// Lookup table of the states a spot change passes through. The Id is set by hand.
    /// </summary>
    public class SpotChangeState : IHasId<int>
    {
        [PrimaryKey]
        public int Id { get; set; }

        public string Code { get; set; }

        public string Description { get; set; }
    }

    /// <summary>
    /// One proposed edit of a spot. Spot holds the proposed spot as text; CreatorId and ApproverId
    /// hold user ids (account.user_id).
    /// </summary>
    public class SpotChange : IHasId<int>
    {
        [AutoIncrement]
        public int Id { get; set; }

        [References(typeof(Spot))]
        public int SpotId { get; set; }

        public string Spot { get; set; }

        public int CreatorId { get; set; }

        [Default("{SYSTEM_UTC}")]
        public DateTime Created { get; set; }

        public int? ApproverId { get; set; }

        [References(typeof(SpotChangeState))]
        public int SpotChangeStateId { get; set; }

        [Default("{SYSTEM_UTC}")]
        public DateTime Modified { get; set; }

        public bool IsPending { get; set; }

        public bool IsNew { get; set; }
    }
}
