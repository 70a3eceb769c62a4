/*
 * Sealed record of one platform's current version, its release time and whether updating is
 * required.
 */
using ServiceStack;
using System;

namespace LanreVik.ServiceModel.DTO
{
    public sealed class AppVersion
    {
        public string Platform { get; set; }
        public string CurrentVersion { get; set; }
        public DateTime Released { get; set; }
        public bool RequiredUpdate { get; set; }
    }
}
