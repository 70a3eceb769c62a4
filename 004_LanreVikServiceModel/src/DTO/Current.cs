namespace LanreVik.ServiceModel.DTO
{
    /// <summary>
    /// Id/description pair for a current type.
    /// </summary>
    public class Current
    {
        public int Id { get; set; }
        public string Description { get; set; }
    }
}
