using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace LanreVik.Db
{
    /// <summary>
    /// Link row between an entity and one of its translated texts.
    /// </summary>
    public interface ITranslationTable
    {
        int EntityId { get; set; }

        int TranslationId { get; set; }
    }

    /// <summary>
    /// One lookup text in four languages; ItemType groups the texts of one list (access, life, ...).
    /// </summary>
    public class Translation : IHasId<int>
    {
        [AutoIncrement]
        public int Id { get; set; }

        [Index]
        public string ItemType { get; set; }

        public string NL { get; set; }

        public string EN { get; set; }

        public string FR { get; set; }

        public string DE { get; set; }

        public bool NoComma { get; set; }

        public int Difficulty { get; set; }
    }

    /// <summary>
    /// Link row between a spot and a lookup text.
    /// </summary>
    public class SpotTranslation : ITranslationTable, IHasId<int>
    {
        [AutoIncrement]
        public int Id { get; set; }

        [Alias("SpotId")]
        [References(typeof(Spot))]
        [Index]
        public int EntityId { get; set; }

        [References(typeof(Translation))]
        public int TranslationId { get; set; }
    }
}
