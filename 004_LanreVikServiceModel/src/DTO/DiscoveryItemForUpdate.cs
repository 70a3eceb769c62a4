/*
 * Same fields as DiscoveryItemForInsert, plus an Id exposed through ServiceStack's IHasId<int>.
 */
using ServiceStack.Model;

namespace LanreVik.ServiceModel.DTO;

public class DiscoveryItemForUpdate : IHasId<int>
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Title { get; set; }
    public bool Active { get; set; }
}
