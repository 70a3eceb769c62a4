// Part of the backend stand-in (stubs/Backend, see README): stands in for the server's dive logs, read from seed.divelogs.json.
using LanreVik.ServiceModel.DTO;

namespace LanreVik.Backend.Data
{
    /// <summary>
    /// The dive logs the backend starts with (004's DiveLog shape, CreatorId naming a diver's
    /// account), the divers who wrote them (accounts without a customer, so nobody signs in as
    /// them) and the partners whose adverts the app shows between pages of logs.
    /// </summary>
    public partial class Seed
    {
        public List<Account> Divers { get; set; } = new List<Account>();

        public List<DiveLog> DiveLogs { get; set; } = new List<DiveLog>();

        public List<Partner> Partners { get; set; } = new List<Partner>();
    }
}
