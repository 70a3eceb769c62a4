/*
 * Lists the user's premium subscriber codes and their device registrations from the backend. It
 * lets the user add a code, register this device to a code, or delete a registration. Each of
 * those commands ends by executing RefreshCodesCommand. That command reloads the codes, recomputes
 * HasPremium, copies it to the backend's IsPremium flag, and replaces Codes with display models.
 * The constructor starts the first refresh, so the list fills in after construction returns.
 */
using System;
using System.Linq;
using System.Windows.Input;
using LanreVik.Models;
using LanreVik.Resx;
using LanreVik.ServiceModel.DTO;
using LanreVik.Services;
using LanreVik.Uitiity;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using ServiceStack;

namespace LanreVik.ViewModels
{
    public class SubscriberCodesViewModel : BaseViewModel
    {
        private readonly IBackendService backend = DependencyService.Get<IBackendService>();

        private string code;

        private bool hasPremium;

        public ObservableRangeCollection<SubscriberCode> Codes { get; set; } = new ObservableRangeCollection<SubscriberCode>();

        public string Code
        {
            get => code;
            set => SetProperty(ref code, value);
        }

        public bool HasPremium
        {
            get => hasPremium;
            set => SetProperty(ref hasPremium, value);
        }

        public SubscriberCodesViewModel()
        {
            // Execute returns as soon as the async lambda reaches its first await, so the
            // constructor does not wait for the backend.
            RefreshCodesCommand.Execute(null);
        }


        /// <summary>
        /// The checks run in order, so a tag starting with "WUSER" counts as the website even if it
        /// contains a hyphen. Examples: "WUSER7" gives Website, "AB-12" gives an iOS device, and
        /// "ab12" falls through to Android.
        /// </summary>
        private string GetDeviceType(string deviceTag)
        {
            if (deviceTag.StartsWith("WUSER"))
            {
                return AppResources.Website;
            }
            else if (deviceTag.Contains("-"))
            {
                return AppResources.IOSDevice;
            }
            return AppResources.AndroidDevice;
        }
        public ICommand DeleteRegistrationCommand
        {
            get
            {
                return new Command<SubscriberCode.Registration>(async (registration) =>
                {
                    // The refresh runs only after the delete call completes; if the delete throws,
                    // the list is not reloaded.
                    await backend.DeleteRegistration(registration.Id);
                    RefreshCodesCommand.Execute(null);
                });
            }
        }
        public ICommand AddDeviceCommand
        {
            get
            {
                return new Command<SubscriberCode>(async (code) =>
                {
                    try
                    {
                        // A failed add is ignored, and the refresh still runs, so the list shows
                        // whatever the backend now holds.
                        await backend.AddDevice(code.Code);
                    }
                    catch (Exception)
                    {

                    }
                    RefreshCodesCommand.Execute(null);
                });
            }
        }
        public ICommand AddCodeCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // IsNullOrEmpty here is the ServiceStack extension, so null or empty input
                    // does nothing. Code is cleared after a successful add, which empties the
                    // bound entry.
                    if (!Code.IsNullOrEmpty())
                    {
                        await backend.AddPremiumCode(Code);
                        Code = null;
                        RefreshCodesCommand.Execute(null);
                    }
                });
            }
        }
        public ICommand RefreshCodesCommand
        {
            get
            {
                return new Command(async () =>
                {

                    var codes = await backend.GetPremiumCodes(App.GetTimeOutToken("GetPremiumCodes"));
                    // A code counts only if it is active and has no end date or an end date later
                    // than now. Premium requires one of those codes to have a registration whose
                    // tag equals this device's id. For example, an active code that ended
                    // yesterday adds nothing.
                    HasPremium = codes.Where(a => a.IsActive && (a.Enddate == null || a.Enddate > DateTime.Now)).SelectMany(a => a.Registrations).Any(a => a.DeviceTag == App.IdService.GetDeviceId());
                    // Publishes the computed status on the shared backend service so other users
                    // of it see the same value.
                    backend.IsPremium = HasPremium;
                    var id = App.IdService.GetDeviceId();
                    // The indexed Select lets IsLastItem mark just the final code; with three
                    // codes, index 2 gets true. The red colour depends only on the end date having
                    // passed, not on IsActive. The add-device button appears on unexpired codes
                    // while this device has no premium.
                    Codes.ReplaceRange(codes.Select((a, i) => new SubscriberCode()
                    {
                        Code = a.Code,
                        ValidThrough = a.Enddate == null ? AppResources.Unlimited : $"{AppResources.ValidThrough}: {a.Enddate.Value.ToString("d MMMM yyyy", AppResources.Culture)}",
                        Registrations = a.Registrations.Select(b => new SubscriberCode.Registration
                        {
                            DeviceTag = b.DeviceTag,
                            DeviceType = GetDeviceType(b.DeviceTag),
                            Id = b.Id,
                            IsCurrentDevice = id == b.DeviceTag
                        }).ToList(),
                        ValidTextColor = a.Enddate != null && a.Enddate <= DateTime.Now ? Colors.Red : Colors.Green,
                        ShowAddDeviceButton = !HasPremium && (a.Enddate == null || a.Enddate > DateTime.Now),
                        IsLastItem = i == codes.Count - 1
                    }));
                });
            }
        }

        public ICommand ShowSubscribePageCommand
        {
            get
            {
                return new Command(() => App.NavigationService.ShowModal("SubscribePage"));
            }
        }
    }
}
