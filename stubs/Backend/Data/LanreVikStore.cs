// Part of the backend stand-in (stubs/Backend, see README): stands in for the LanreVik server's account data.
using LanreVik.ServiceModel.DTO;

namespace LanreVik.Backend.Data
{
    /// <summary>
    /// The LanreVik side of the backend, in memory while it runs: spots and shops from the seed, and
    /// per signed-up customer an account (reference, certifications, description, photo),
    /// favourites and premium codes, plus the uploaded profile photos.
    /// </summary>
    public partial class LanreVikStore
    {
        private readonly object gate = new object();
        private readonly List<Account> accounts = new List<Account>();
        private readonly Dictionary<int, List<string>> favoriteSpots = new Dictionary<int, List<string>>();
        private readonly Dictionary<int, List<string>> favoriteShops = new Dictionary<int, List<string>>();
        private readonly List<PremiumCode> premiumCodes = new List<PremiumCode>();
        private readonly Dictionary<string, Photo> photos = new Dictionary<string, Photo>();

        public LanreVikStore(Seed seed)
        {
            Spots = seed.Spots;
            Shops = seed.Shops;
            Seed = seed;
            DiveLogs = seed.DiveLogs;
            Partners = seed.Partners;
            accounts.AddRange(seed.Divers);
            AppVersions = seed.AppVersions;
        }

        /// <summary>
        /// What the backend started with, for the lists that other parts of this class read.
        /// </summary>
        public Seed Seed { get; }

        public List<Spot> Spots { get; }

        public List<Shop> Shops { get; }

        /// <summary>
        /// Where the CDN routes are served (this backend), ending in a slash.
        /// </summary>
        public string CdnUrl { get; set; }

        /// <summary>
        /// The account of the customer (made on first use, with a new reference).
        /// </summary>
        public Account AccountFor(int customerId, string name, DateTime memberSince)
        {
            lock (gate)
            {
                var account = accounts.FirstOrDefault(a => a.CustomerId == customerId);
                if (account == null)
                {
                    account = new Account
                    {
                        Id = accounts.Count + 1,
                        UserId = customerId,
                        CustomerId = customerId,
                        Name = name,
                        MemberSince = memberSince,
                        Reference = ReferenceGenerator.Generate(11),
                        Certifications = new List<string>(),
                    };
                    accounts.Add(account);
                }

                return account;
            }
        }

        public Account FindAccount(string reference)
        {
            lock (gate)
            {
                return accounts.FirstOrDefault(a => a.Reference == reference);
            }
        }

        public void UpdateProfile(Account account, string name, List<string> certifications, string description)
        {
            lock (gate)
            {
                account.Name = name ?? account.Name;
                account.Certifications = certifications ?? account.Certifications;
                account.Description = description ?? account.Description;
            }
        }

        public void SavePhoto(string reference, string name, byte[] bytes, int customerId)
        {
            lock (gate)
            {
                photos[reference] = new Photo(name, bytes, customerId);
            }
        }

        public Photo FindPhoto(string reference)
        {
            lock (gate)
            {
                return photos.GetValueOrDefault(reference);
            }
        }

        /// <summary>
        /// Makes the uploaded photo the account's picture, served at the CDN's avatar route.
        /// </summary>
        public void SetAvatar(Account account, string reference)
        {
            lock (gate)
            {
                account.AvatarUrl = CdnUrl + "g/profile-photo/" + Uri.EscapeDataString(reference) + "/avatar";
            }
        }

        /// <summary>
        /// The account's favourite spot references (only active spots when asked).
        /// </summary>
        public List<string> FavoriteSpots(Account account, bool activeOnly)
        {
            return Favorites(favoriteSpots, account).Where(r => !activeOnly || Spots.Any(s => s.Reference == r && s.Active)).ToList();
        }

        public List<string> FavoriteShops(Account account, bool activeOnly)
        {
            return Favorites(favoriteShops, account).Where(r => !activeOnly || Shops.Any(s => s.Reference == r && s.Active)).ToList();
        }

        /// <summary>
        /// Adds (or removes) a favourite; false when no spot has the reference.
        /// </summary>
        public bool ChangeFavoriteSpot(Account account, string reference, bool add)
        {
            return Spots.Any(s => s.Reference == reference) && Change(favoriteSpots, account, reference, add);
        }

        /// <summary>
        /// A premium code bought for the e-mail address (or user). Nothing in the backend calls
        /// this: a purchase is made outside it, so only a test's own call adds one.
        /// </summary>
        public void AddPremiumCode(PremiumCode code)
        {
            lock (gate)
            {
                code.Id = premiumCodes.Count + 1;
                code.Registrations ??= new List<PremiumCodeRegistration>();
                premiumCodes.Add(code);
            }
        }

        /// <summary>
        /// The user's premium codes; a code bought for the user's e-mail address is given the
        /// user's id on the way.
        /// </summary>
        public List<PremiumCode> PremiumCodes(int userId, string email)
        {
            lock (gate)
            {
                foreach (var code in premiumCodes.Where(c => c.UserId == null && string.Equals(c.Email, email, StringComparison.OrdinalIgnoreCase)))
                {
                    code.UserId = userId;
                }

                return premiumCodes.Where(c => c.UserId == userId).ToList();
            }
        }

        private List<string> Favorites(Dictionary<int, List<string>> favorites, Account account)
        {
            lock (gate)
            {
                return favorites.TryGetValue(account.Id, out var references) ? references.ToList() : new List<string>();
            }
        }

        private bool Change(Dictionary<int, List<string>> favorites, Account account, string reference, bool add)
        {
            lock (gate)
            {
                if (!favorites.TryGetValue(account.Id, out var references))
                {
                    favorites[account.Id] = references = new List<string>();
                }

                references.Remove(reference);
                if (add)
                {
                    references.Add(reference);
                }

                return true;
            }
        }

        public record Photo(string Name, byte[] Bytes, int CustomerId);
    }
}