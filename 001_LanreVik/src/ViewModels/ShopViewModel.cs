/*
 * Backs the detail screen for one shop. Initialize takes the Shop passed in, resolves a country
 * display name and builds the photo list. The commands pass the shop's phone number, coordinates,
 * email address and website to the platform dialer, maps, mail and browser. Each command catches
 * its own exceptions, so a failing platform call leaves the screen as it was.
 */
using System.Windows.Input;
using LanreVik.Models;
using LanreVik.ServiceModel;
using LanreVik.ServiceModel.DTO;
using LanreVik.Services;
using LanreVik.Utility;
using Image = LanreVik.Models.Image;
using Shop = LanreVik.Models.Shop;

namespace LanreVik.ViewModels;

public class ShopViewModel : BaseViewModel
{
    private IBackendService backend => DependencyService.Get<IBackendService>();

    private Shop shop;
    private List<Image> images;
    private string countryName;

    public Shop Shop
    {
        get => shop;
        set => SetProperty(ref shop, value);
    }

    public override async Task Initialize(object parameter)
    {
        // Any other parameter type leaves Shop, CountryName and Images unset.
        if (parameter is Shop s)
        {
            // Shop is assigned before the location lookup is awaited, so bound shop fields can
            // show while the country name is still pending.
            Shop = s;
            // Resolves the country and territory display name from the shop's coordinates and
            // country code before the images are built.
            var (info, territory) = await backend.GetLocation(s.Lat, s.Lng, s.CountryCode, null);
            CountryName = TextProvider.GetCountryAndTerritory(info, territory);
            // Keeps only images of the TEXT_PHOTO type, in SequenceNumber order. Each one uses the
            // medium URL for the list and the large URL as DetailUrl for the full view.
            Images = s.Images.Where(x => x.IdImageType == (int)EnumSpotImageType.TEXT_PHOTO)
                .OrderBy(x => x.SequenceNumber).Select(a => new Image
                {
                    Url = a.Urls.Medium,
                    DetailUrl = a.Urls.Large
                }).ToList();
        }
    }

    public List<Image> Images
    {
        get => images;
        set => SetProperty(ref images, value);
    }

    public string CountryName
    {
        get => countryName;
        set => SetProperty(ref countryName, value);
    }

    public ICommand CallPhoneNumberCommand => new Command(() =>
    {
        try
        {
            PhoneDialer.Open(Shop.PhoneNumber);
        }
        catch (ArgumentNullException)
        {
        }
        catch (FeatureNotSupportedException)
        {
        }
        catch (Exception)
        {
        }
    });

    public ICommand StartNavigationCommand => new Command<object>(async x =>
    {
        try
        {
            // Opens the map at the shop's latitude and longitude, with the shop name as the label.
            await Map.OpenAsync(new Location(Shop.Lat, Shop.Lng), new MapLaunchOptions
            {
                Name = Shop.Name
            });
        }
        catch (Exception)
        {
        }
    }, (obj)=> !IsBusy);

    public ICommand SendEmailCommand => new Command<object>(async x =>
    {
        try
        {
            // Opens a draft addressed only to the shop's email; subject and body are left to the
            // user.
            await Email.ComposeAsync(new EmailMessage()
            {
                To = new List<string>() { Shop.Email }
            });
        }
        catch (FeatureNotSupportedException)
        {
        }
        catch (Exception)
        {
        }
    }, (obj)=> !IsBusy);

    public ICommand GoToWebsiteCommand => new Command<object>(async x =>
    {
        try
        {
            if(!Shop.WebsiteUrl.StartsWith("http"))
            {
                Shop.WebsiteUrl = $"https://{Shop.WebsiteUrl}";
            }
            await Browser.OpenAsync(Shop.WebsiteUrl);
        }
        catch (Exception)
        {
        }
    }, (obj)=> !IsBusy);
}
