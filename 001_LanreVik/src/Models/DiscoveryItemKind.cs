/*
 * Declares discovery item kinds and a settable last-item flag contract.
 */
namespace LanreVik.Models
{
    public enum DiscoveryItemKind
    {
        Spots = 1,
        Region = 2,
    }

    public interface IHasLastItem
    {
        bool IsLastItem { get; set; }
    }
}
