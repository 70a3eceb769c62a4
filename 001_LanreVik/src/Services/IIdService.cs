/*
 * Returns a device identifier as a string, synchronously.
 */
namespace LanreVik.Services;

public interface IIdService
{
    string GetDeviceId();
}
