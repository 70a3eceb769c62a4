/*
 * Country table holding coordinates, ISO codes and names in four languages.
 */
using ServiceStack;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace LanreVik.Db
{
    [Alias("country")]
    public class GeoCountry : IHasId<int>
    {
        [AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// A plain int with no References attribute, so no foreign key to the continent table is
        /// declared.
        /// </summary>
        public int IdContinent { get; set; }

        public double GeoLat { get; set; }
        public double GeoLong { get; set; }
        /// <summary>
        /// Lat1/Lng1 and Lat2/Lng2 are stored as two coordinate pairs next to the GeoLat/GeoLong
        /// point.
        /// </summary>
        public double Lat1 { get; set; }
        public double Lng1 { get; set; }
        public double Lat2 { get; set; }
        public double Lng2 { get; set; }

        /// <summary>
        /// These ISO properties map to the snake_case isocode_* columns through aliases.
        /// </summary>
        [Alias("isocode_2")]
        public string ISO2 { get; set; }

        [Alias("isocode_3")]
        public string ISO3 { get; set; }

        [Alias("isocode_3_ext")]
        public string ISO3Ex { get; set; }

        public string Name { get; set; }
        public string Nl { get; set; }
        public string En { get; set; }
        public string Fr { get; set; }
        public string De { get; set; }
        }
    }
