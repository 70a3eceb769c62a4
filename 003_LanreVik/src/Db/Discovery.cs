/*
 * OrmLite model for the discovery table; its title text comes from the Translation row it
 * references.
 */
using ServiceStack;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace LanreVik.Db
{
    [Alias("discovery")]
    public class Discovery : IHasId<int>
    {
        [AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Limits the Reference column to 50 characters.
        /// </summary>
        [StringLength(50)]
        public string Reference { get; set; }
        public string Name { get; set; }

        [References(typeof(Translation))]
        public int TitleTranslationId { get; set; }

        public bool Active { get; set; }
    }
}
