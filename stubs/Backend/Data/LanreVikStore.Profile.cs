// Part of the backend stand-in (stubs/Backend, see README): stands in for the LanreVik server's premium code registrations, app versions and profile counts.
using LanreVik.ServiceModel.DTO;
using LanreVik.ServiceModel.Exceptions;

namespace LanreVik.Backend.Data
{
    public partial class LanreVikStore
    {
        private readonly Dictionary<int, int> devicesPerCode = new Dictionary<int, int>();
        private int registrationCount;

        /// <summary>
        /// The versions of the apps in the stores, from the seed.
        /// </summary>
        public List<AppVersion> AppVersions { get; }

        /// <summary>
        /// A premium code bought for a number of devices (see AddPremiumCode(code): only a test's
        /// own call adds one). A code bought without a number takes every device of its user.
        /// </summary>
        public void AddPremiumCode(PremiumCode code, int devices)
        {
            AddPremiumCode(code);
            lock (gate)
            {
                devicesPerCode[code.Id] = devices;
            }
        }

        /// <summary>
        /// Registers the device under the code for the user, as IPremiumCodeRegistrationRepository
        /// does: a code bought for the user's e-mail address, or for no address, is the user's from
        /// then on; a device already registered keeps its registration.
        /// </summary>
        public PremiumCodeRegistration RegisterDevice(int userId, string email, string code, string deviceId)
        {
            lock (gate)
            {
                PremiumCodes(userId, email);
                var premiumCode = premiumCodes.FirstOrDefault(c => string.Equals(c.Code, code?.Trim(), StringComparison.OrdinalIgnoreCase))
                    ?? throw new CodeInvalidException();
                if (premiumCode.UserId != null ? premiumCode.UserId != userId : premiumCode.Email != null && !string.Equals(premiumCode.Email, email, StringComparison.OrdinalIgnoreCase))
                {
                    throw new CodeDoesNotBelongToUserException();
                }

                if (!premiumCode.IsActive)
                {
                    throw new CodeNotActiveException();
                }

                var registration = premiumCode.Registrations.FirstOrDefault(r => r.DeviceTag == deviceId);
                if (registration == null)
                {
                    if (devicesPerCode.TryGetValue(premiumCode.Id, out var devices) && premiumCode.Registrations.Count >= devices)
                    {
                        throw new RegistrationsExceededException();
                    }

                    registration = new PremiumCodeRegistration { Id = ++registrationCount, PremiumCodeId = premiumCode.Id, DeviceTag = deviceId, Datetime = DateTime.UtcNow };
                    premiumCode.Registrations.Add(registration);
                }

                premiumCode.UserId = userId;
                return registration;
            }
        }

        /// <summary>
        /// Removes a registration from one of the user's codes; false when there is no such
        /// registration.
        /// </summary>
        public bool DeleteRegistration(int userId, int id)
        {
            lock (gate)
            {
                var premiumCode = premiumCodes.FirstOrDefault(c => c.Registrations.Any(r => r.Id == id));
                if (premiumCode == null)
                {
                    return false;
                }

                if (premiumCode.UserId != userId)
                {
                    throw new CodeDoesNotBelongToUserException();
                }

                return premiumCode.Registrations.RemoveAll(r => r.Id == id) > 0;
            }
        }
    }
}
