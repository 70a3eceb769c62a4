/*
 * Image attached to a shop through ShopReference, with its type, file name, display order
 * (SequenceNumber) and CDN URLs. Partner selects its images by type and order.
 */
using ServiceStack.Model;

namespace LanreVik.ServiceModel.DTO
{
    public class ShopImage : IHasId<int>
    {
        public int Id { get; set; }

        public string ShopReference { get; set; }

        public int IdImageType { get; set; }

        public string ImageName { get; set; }

        public int SequenceNumber { get; set; }

        public CdnImageUrls Urls { get; set; }
    }
}
