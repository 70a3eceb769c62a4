/*
 * ShopSmall adds only Name to ByReferenceDTO. ShopWithDistance is a full Shop with an extra
 * Distance value.
 */
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace LanreVik.ServiceModel.DTO
{
    public class ShopSmall : ByReferenceDTO
    {
        public string Name { get; set; }
    }

    public class ShopWithDistance : Shop
    {
        public double Distance { get; set; }
    }
}
