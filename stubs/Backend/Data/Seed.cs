// Part of the backend stand-in (stubs/Backend, see README): stands in for the server's data, read from seed.json.
using LanreVik.ServiceModel.DTO;
using Address = RALLAVIA.Admin.ServiceModel.DTO.Address;
using ServiceStack;

namespace LanreVik.Backend.Data
{
    /// <summary>
    /// What the backend starts with, read from seed.json: spots and shops (004's DTO shapes) and the
    /// address book the back office's postal-code lookup uses. Later parts add their own lists.
    /// </summary>
    public class Seed
    {
        public List<AddressRange> Addresses { get; set; } = new List<AddressRange>();

        public List<Spot> Spots { get; set; } = new List<Spot>();

        public List<Shop> Shops { get; set; } = new List<Shop>();

        public static Seed Load(string path)
        {
            return File.ReadAllText(path).FromJson<Seed>();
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