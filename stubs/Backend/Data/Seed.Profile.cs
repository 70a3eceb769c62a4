// Part of the backend stand-in (stubs/Backend, see README): stands in for the server's app versions, read from seed.profile.json.
using LanreVik.ServiceModel.DTO;

namespace LanreVik.Backend.Data
{
    public partial class Seed
    {
        public List<AppVersion> AppVersions { get; set; } = new List<AppVersion>();
    }
}
