/*
 * Sealed, id-keyed discovery group with a reference, name and title, holding its DiscoveryItem
 * entries in Items.
 */
using System.Collections.Generic;
using ServiceStack.Model;

namespace LanreVik.ServiceModel.DTO
{
    public sealed class Discovery : IHasId<int>
    {
        public int Id { get; set; }
        public string Reference { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public List<DiscoveryItem> Items { get; set; }
    }
}
