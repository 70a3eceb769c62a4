/*
 * Records one row each time an embed account requests a spot, linking both by foreign key and
 * timestamped by the database's UTC default.
 */
using System;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace LanreVik.Db
{
    public class EmbedRequest : IHasId<int>
    {
        [AutoIncrement]
        public int Id {get;set;}
        [References(typeof(EmbedAccount))]
        public int EmbedAccountId {get;set;}
        [References(typeof(Spot))]
        public int SpotId {get;set;}
        [Default("{SYSTEM_UTC}")]
        public DateTime Created {get;set;}
    }
}
