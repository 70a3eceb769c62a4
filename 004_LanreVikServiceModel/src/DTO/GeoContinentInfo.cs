namespace LanreVik.ServiceModel.DTO
{
    /// <summary>
    /// Continent with its names per language.
    /// </summary>
    public class GeoContinentInfo
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Nl { get; set; }
        public string En { get; set; }
        public string Fr { get; set; }
        public string De { get; set; }
    }
}
