/*
 * Territory table; each territory belongs to a country and may nest under another territory.
 */
using ServiceStack;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace LanreVik.Db
{
    [Alias("territory")]
    public class GeoTerritory : IHasId<int>
    {
        [AutoIncrement]
        public int Id { get; set; }

        public int      IdCountry {get;set;}
        /// <summary>
        /// Null marks a top-level territory; a value points to the parent row, though no foreign
        /// key is declared for it.
        /// </summary>
        public int?     IdParentTerritory {get;set;}
        
        public string   Name {get;set;}
        public string   Nl {get;set;}
        public string   En {get;set;}
        public string   Fr {get;set;}
        public string   De {get;set;}
        
        public double   GeoLat {get;set;}
        public double   GeoLong {get;set;}
        public double   Lat1 {get;set;}
        public double   Lng1 {get;set;}
        public double   Lat2 {get;set;}
        public double   Lng2 {get;set;}
        
        /// <summary>
        /// Rows inserted without a Kind get 0 from the column default.
        /// </summary>
        [Default(0)]
        public int      Kind {get;set;}
    }
}
