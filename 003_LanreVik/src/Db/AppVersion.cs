/*
 * Table row giving, per platform, the current app version, when it was released and whether
 * clients must update.
 */
using System;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace LanreVik.Db
{
    public sealed class AppVersion : IHasId<int>
    {
        [AutoIncrement]
        public int      Id {get;set;}
        public string   Platform {get;set;}
        public string   CurrentVersion {get;set;}
        public DateTime Released {get;set;}
        public bool     RequiredUpdate {get;set;}
    }
}
