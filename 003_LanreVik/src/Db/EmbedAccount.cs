/*
 * OrmLite model for an account that may embed spot data. Name, Key and Website are required, and
 * both Key and Website are unique.
 */
using System;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace LanreVik.Db
{
    public class EmbedAccount : IHasId<int>
    {
        [AutoIncrement]
        public int      Id {get;set;}
        [Required]
        public string   Name {get;set;}
        /// <summary>
        /// A unique index, so looking up an account by its key finds at most one row.
        /// </summary>
        [Required]
        [Index(Unique=true)]
        public string   Key {get;set;}
        [Index(Unique=true)]
        [Required]
        public string   Website {get;set;}
        /// <summary>
        /// OrmLite writes the dialect's current UTC timestamp as the column default, so an insert
        /// that leaves the column out gets the database time.
        /// </summary>
        [Default("{SYSTEM_UTC}")]
        public DateTime Created {get;set;}
        public bool     Enabled {get;set;}
    }
}
