/*
 * Insert payload of name, title and active flag; it carries no Id.
 */
namespace LanreVik.ServiceModel.DTO;

public class DiscoveryItemForInsert
{
    public string Name { get; set; }
    public string Title { get; set; }
    public bool Active { get; set; }
}
