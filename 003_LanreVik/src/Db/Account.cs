/*
 * OrmLite table models for user accounts, plus a link table that ties an account to Translation
 * rows.
 */
using System;
using System.Collections.Generic;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace LanreVik.Db
{
    public class Account : IHasId<int>
    {
        [AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// The unique index allows at most one account per user id.
        /// </summary>
        [Index(Unique = true)]
        public int UserId { get; set; }

        [Index(Unique = true)]
        public int? CustomerId { get; set; }

        public string Name { get; set; }

        public string AvatarUrl { get; set; }

        public string Description { get; set; }

        public DateTime MemberSince { get; set; }

        public string Reference { get; set; }

        /// <summary>
        /// OrmLite stores complex property types like this list as serialized text in a single
        /// column by default.
        /// </summary>
        public List<string> Certifications { get; set; }
    }

    public class AccountTranslation : ITranslationTable, IHasId<int>
    {
        [AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// The column is stored as AccountId, while code refers to it as EntityId.
        /// </summary>
        [Alias("AccountId")]
        [References(typeof(Account))]
        [Index]
        public int EntityId { get; set; }

        [References(typeof(Translation))]
        public int TranslationId { get; set; }
    }
}
