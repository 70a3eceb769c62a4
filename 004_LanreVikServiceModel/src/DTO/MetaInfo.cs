/*
 * Three plain strings: Title, Description and Keywords, with no behaviour.
 */
namespace LanreVik.ServiceModel.DTO
{
    public class MetaInfo
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Keywords { get; set; }
    }
}
