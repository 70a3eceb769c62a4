/*
 * Records one device tag registered against a premium code through PremiumCodeId, with an optional
 * timestamp.
 */
using ServiceStack.Model;
using System;

namespace LanreVik.ServiceModel.DTO
{
    public class PremiumCodeRegistration : IHasId<int>
    {
        public int Id { get; set; }

        public int PremiumCodeId { get; set; }

        public string DeviceTag { get; set; }

        public DateTime? Datetime { get; set; }
    }
}
