/*
 * Minimal update shape that changes only an image's SequenceNumber.
 */
using ServiceStack.Model;

namespace LanreVik.ServiceModel.DTO
{
    public class ShopImageForUpdateSequenceNumber : IHasId<int>
    {
        public int Id { get; set; }

        public int SequenceNumber { get; set; }
    }
}
