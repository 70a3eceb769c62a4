namespace LanreVik.ServiceModel.DTO
{
    /// <summary>
    /// Spot reduced to its name and position for lists.
    /// </summary>
    public class SpotSmall : ByReferenceDTO
    {
        public string Name { get; set; }
        public GeoLocation Location { get; set; }
    }
}
