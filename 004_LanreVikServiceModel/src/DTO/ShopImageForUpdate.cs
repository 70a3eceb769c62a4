/*
 * Full set of editable image fields, identified by Id, with the owning shop given as IdShop.
 */
using ServiceStack.Model;

namespace LanreVik.ServiceModel.DTO
{
    public class ShopImageForUpdate : IHasId<int>
    {
        public int Id { get; set; }

        public int IdShop { get; set; }

        public int IdImageType { get; set; }

        public string ImageName { get; set; }

        public int SequenceNumber { get; set; }
    }
}
