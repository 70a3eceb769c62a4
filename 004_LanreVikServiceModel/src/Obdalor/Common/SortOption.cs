/*
 * A sort key: Selector names a field, and Desc set to true sorts it descending.
 */
using ServiceStack;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace Obdalor.Common
{
    public class SortOption 
    {
        public string Selector { get; set; }
        public bool Desc { get; set; }
    }
}
