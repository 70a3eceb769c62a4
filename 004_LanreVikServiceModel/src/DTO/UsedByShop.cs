/*
 * Reference and name of a shop that uses a shop kind.
 */
namespace LanreVik.ServiceModel.DTO
{
    public class UsedByShop
    {
        public string Reference { get; set; }

        public string Name { get; set; }
    }
}
