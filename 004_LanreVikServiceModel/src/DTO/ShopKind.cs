/*
 * Shop category with a priority and localized names.
 */
using ServiceStack.Model;
using System.Collections.Generic;

namespace LanreVik.ServiceModel.DTO
{
    public class ShopKind : IHasId<int>
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int Priority { get; set; }

        public string NameNl { get; set; }

        public string NameEn { get; set; }

        /// <summary>
        /// NameDe and NameFr both return NameEn.
        /// </summary>
        public string NameDe => NameEn;

        public string NameFr => NameEn;

        /// <summary>
        /// Returns the size of Shops, or 0 when Shops is null; it is recomputed on each read.
        /// </summary>
        public int ShopCount
        { 
            get
            {
                if (Shops != null)
                    return Shops.Count;
                return 0;
            }
        }
        public List<UsedByShop> Shops { get; set; }
    }
}
