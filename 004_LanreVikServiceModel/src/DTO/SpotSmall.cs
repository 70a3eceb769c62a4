namespace LanreVik.ServiceModel.DTO
{
    /// <summary>
    /// Spot reduced to its name for lists.
    /// </summary>
    public class SpotSmall : ByReferenceDTO
    {
        public string Name { get; set; }
    }
}
