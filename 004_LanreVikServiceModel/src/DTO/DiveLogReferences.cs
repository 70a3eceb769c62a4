/*
 * Holds one dive log's reference together with the references of the previous and next logs.
 */
namespace LanreVik.ServiceModel.DTO
{
    public class DiveLogReferences
    {
        public string Reference { get; set; }

        public string NextReference { get; set; }

        public string PreviousReference { get; set; }
    }
}
