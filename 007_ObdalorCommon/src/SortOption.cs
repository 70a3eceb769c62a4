/*
 * One sort key: a selector name and a descending flag.
 */
using System.Web;

namespace Obdalor.Common
{
    public class SortOption
    {
        public string Selector { get; set; }
        public bool Desc { get; set; }
    }
}
