// Part of the backend stand-in (stubs/Backend, see README): stands in for the RALLAVIA back office's customer store.
using System.Security.Cryptography;
using LanreVik.Backend.Data;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace LanreVik.Backend.BackOffice
{
    /// <summary>
    /// The RALLAVIA back office's customers, kept in memory while the backend runs. Passwords are
    /// kept as PBKDF2 hashes (SHA-256) with a salt of their own. Mail cannot be sent from here, so
    /// the keys a mail would carry (e-mail confirmation, password reset) are printed instead.
    /// </summary>
    public class BackOfficeStore
    {
        private const int HashIterations = 100_000;

        /// <summary>
        /// How long a password reset key or code can be used.
        /// </summary>
        public static readonly TimeSpan ResetKeyLifetime = TimeSpan.FromHours(1);

        private readonly object gate = new object();
        private readonly List<CustomerRecord> customers = new List<CustomerRecord>();

        public BackOfficeStore(List<AddressRange> addresses)
        {
            Addresses = addresses;
        }

        public List<AddressRange> Addresses { get; }

        public class CustomerRecord
        {
            public Customer Customer { get; set; }
            public byte[] Salt { get; set; }
            public string ConfirmationKey { get; set; }
        }

        /// <summary>
        /// Runs the change (or lookup) while no other one runs.
        /// </summary>
        public T Locked<T>(Func<List<CustomerRecord>, T> work)
        {
            lock (gate)
            {
                return work(customers);
            }
        }

        public static void SetPassword(CustomerRecord record, string password)
        {
            record.Salt = RandomNumberGenerator.GetBytes(16);
            record.Customer.PasswordHash = Hash(password, record.Salt);
        }

        public static bool PasswordMatches(CustomerRecord record, string password)
        {
            return password != null && record.Customer.PasswordHash != null
                && CryptographicOperations.FixedTimeEquals(Convert.FromBase64String(record.Customer.PasswordHash), Convert.FromBase64String(Hash(password, record.Salt)));
        }

        /// <summary>
        /// True while the customer's reset key (a link key or a code) is this one and not expired.
        /// </summary>
        public static bool ResetKeyMatches(CustomerRecord record, string key)
        {
            return !string.IsNullOrEmpty(key) && record.Customer.PasswordResetKey == key
                && record.Customer.PasswordResetExpiry > DateTime.UtcNow;
        }

        /// <summary>
        /// Stands for the mail the back office would send.
        /// </summary>
        public static void Mail(string to, string what)
        {
            Console.WriteLine("[back office] mail to " + to + ": " + what);
        }

        private static string Hash(string password, byte[] salt)
        {
            return Convert.ToBase64String(Rfc2898DeriveBytes.Pbkdf2(password, salt, HashIterations, HashAlgorithmName.SHA256, 32));
        }
    }
}