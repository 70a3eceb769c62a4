/*
 * Continent table holding a base name and separate Nl, En, Fr and De name columns.
 */
using ServiceStack;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace LanreVik.Db
{
    [Alias("continent")]
    public class GeoContinent : IHasId<int>
    {
        [AutoIncrement]
        public int Id { get; set; }

        public string Name { get; set; }
        public string Nl { get; set; }
        public string En { get; set; }
        public string Fr { get; set; }
        public string De { get; set; }
    }
}
