// Part of the backend stand-in (stubs/Backend, see README): stands in for the server's data, read from seed.json.
using LanreVik.ServiceModel.DTO;
using Address = RALLAVIA.Admin.ServiceModel.DTO.Address;
using ServiceStack;

namespace LanreVik.Backend.Data
{
    /// <summary>
    /// What the backend starts with, read from seed.json and the seed.*.json files beside it: spots
    /// and shops (004's DTO shapes) and the address book the back office's postal-code lookup uses.
    /// Later parts add their own lists (in their own part of this class) and files.
    /// </summary>
    public partial class Seed
    {
        public List<AddressRange> Addresses { get; set; } = new List<AddressRange>();

        public List<Spot> Spots { get; set; } = new List<Spot>();

        public List<Shop> Shops { get; set; } = new List<Shop>();

        /// <summary>
        /// Reads the file, then adds the lists of each seed.*.json file in its folder to its own.
        /// </summary>
        public static Seed Load(string path)
        {
            var seed = File.ReadAllText(path).FromJson<Seed>();
            foreach (var file in Directory.GetFiles(Path.GetDirectoryName(Path.GetFullPath(path)), "seed.*.json").Order())
            {
                var more = File.ReadAllText(file).FromJson<Seed>();
                foreach (var list in typeof(Seed).GetProperties().Where(p => typeof(System.Collections.IList).IsAssignableFrom(p.PropertyType)))
                {
                    var items = (System.Collections.IList)list.GetValue(seed);
                    foreach (var item in (System.Collections.IList)list.GetValue(more))
                    {
                        items.Add(item);
                    }
                }
            }

            return seed;
        }
    }

    /// <summary>
    /// One postal code's street and the house numbers it covers.
    /// </summary>
    public class AddressRange
    {
        public string CountryCode { get; set; }
        public string PostalCode { get; set; }
        public string Street { get; set; }
        public int HouseNumberFrom { get; set; }
        public int HouseNumberTo { get; set; }
        public string City { get; set; }
        public string Municipality { get; set; }
        public string Province { get; set; }
        public double Lat { get; set; }
        public double Lng { get; set; }

        public Address ToAddress(int houseNumber)
        {
            return new Address
            {
                Street = Street,
                HouseNumber = houseNumber,
                PostalCode = PostalCode,
                City = City,
                Municipality = Municipality,
                Province = Province,
                Lat = Lat,
                Lng = Lng,
            };
        }
    }
}