namespace LanreVik.ServiceModel.DTO
{
    /// <summary>
    /// One text in the four languages of the lookup lists.
    /// </summary>
    public class TranslationText
    {
        public string NL { get; set; }
        public string EN { get; set; }
        public string FR { get; set; }
        public string DE { get; set; }
    }
}
