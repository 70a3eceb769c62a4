/*
 * Id and description pair for a parking entry, with no behaviour.
 */
namespace LanreVik.ServiceModel.DTO
{
    public class Parking
    {
        public int Id { get; set; }
        
        public string Description { get; set; }
    }
}
