/*
 * Pairs a category id with an integer count, for aggregated results.
 */
using ServiceStack.DataAnnotations;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class CategoryCount
    {
        public int IdCategory { get; set; }

        public int Count { get; set; }
    }
}
