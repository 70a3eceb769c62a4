/*
 * Fields for creating a shop image, where the shop is identified by IdShop rather than by
 * reference.
 */
namespace LanreVik.ServiceModel.DTO
{
    public class ShopImageForInsert
    {
        public int IdShop { get; set; }

        public int IdImageType { get; set; }

        public string ImageName { get; set; }

        public int SequenceNumber { get; set; }

    }
}
