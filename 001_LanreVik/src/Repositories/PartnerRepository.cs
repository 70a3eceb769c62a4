using LanreVik.ServiceModel.DTO;
using LanreVik.ServiceModel.Interfaces;
using LanreVik.Services;

namespace LanreVik.Repositories;

/// <summary>
/// Hands out the backend's partners one after the other, starting again after the last. The list
/// is fetched once, on the first request.
/// </summary>
public class PartnerRepository : IPartnerRepository
{
    private readonly SemaphoreSlim gate = new SemaphoreSlim(1, 1);
    private List<Partner> partners;
    private int next;

    private IBackendService Backend => DependencyService.Get<IBackendService>();

    public async Task<Partner> GetNextPartner(CancellationToken ct = default)
    {
        await gate.WaitAsync(ct);
        try
        {
            partners ??= await Backend.GetPartners() ?? new List<Partner>();
            if (partners.Count == 0)
            {
                throw new InvalidOperationException("The backend has no partners");
            }

            var partner = partners[next % partners.Count];
            next = (next + 1) % partners.Count;
            return partner;
        }
        finally
        {
            gate.Release();
        }
    }
}
