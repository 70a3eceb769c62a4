/*
 * Id and description pair for a facility entry, with no behaviour.
 */
namespace LanreVik.ServiceModel.DTO
{
    public class Facility
    {
        public int Id { get; set; }
        public string Description { get; set; }
    }
}
