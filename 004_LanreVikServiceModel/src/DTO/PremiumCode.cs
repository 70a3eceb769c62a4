/*
 * Premium code with its owner details, device registrations and an optional validity window, plus
 * a computed IsActive flag.
 */
using ServiceStack.Model;
using System;
using System.Collections.Generic;

namespace LanreVik.ServiceModel.DTO
{
    public class PremiumCode : IHasId<int>
    {
        public int Id { get; set; }

        public List<PremiumCodeRegistration> Registrations { get; set; }

        public string Code { get; set; }

        public int? UserId { get; set; }

        public string Subscriber { get; set; }

        public string Name { get; set; }
        
        public string Email { get; set; }

        public DateTime? Startdate { get; set; }

        public DateTime? Enddate { get; set; }

        /// <summary>
        /// Only Enddate is checked; Startdate plays no part. With no Enddate the code counts as
        /// active. Otherwise it is active while local DateTime.Now is strictly before Enddate, so
        /// it reads false at the exact end instant.
        /// </summary>
        public bool IsActive
        {
            get
            {
                if (Enddate.HasValue)
                {
                    return DateTime.Now < Enddate;
                }
                return true;
            }
        }
    }
}
