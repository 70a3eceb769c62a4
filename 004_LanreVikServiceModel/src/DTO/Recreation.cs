/*
 * Id and description pair for a recreation entry, with no behaviour.
 */
namespace LanreVik.ServiceModel.DTO
{
    public class Recreation
    {
        public int Id { get; set; }
        
        public string Description { get; set; }
    }
}
