// Stand-in for the app's Android id service (MainActivity sets App.IdService): the device's id,
// made once and kept in the phone's data folder, so it stays the same from start to start.
using LanreVik.Services;

namespace LanreVik.Phone;

public sealed class DeviceId : IIdService
{
    private readonly string file;

    public DeviceId(string dataFolder) => file = Path.Combine(dataFolder, "device-id");

    public string GetDeviceId()
    {
        if (!File.Exists(file))
        {
            // Sixteen hex digits, as Android's id.
            File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 16));
        }
        return File.ReadAllText(file).Trim();
    }
}
