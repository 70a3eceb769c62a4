/*
 * Runs a text search against the backend and shows the results grouped under headers, next to a
 * fixed set of discovery tiles filled once in the constructor. SearchCommand uses IsBusy to block
 * overlapping runs. When a run finishes, it runs again if SearchText changed in the meantime, so
 * the list follows the latest input. Picking a result, a discovery tile or the nearby-spots action
 * first closes the current modal and then navigates.
 */
using System.Collections.Specialized;
using System.Windows.Input;
using LanreVik.Models;
using LanreVik.Services;
using LanreVik.Uitiity;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices.Sensors;

namespace LanreVik.ViewModels;

public class SearchViewModel : BaseViewModel
{
    /// <summary>
    /// Resolved once when the view model is created.
    /// </summary>
    private readonly IBackendService backend = DependencyService.Get<IBackendService>();

    /// <summary>
    /// Starts empty so the Length check in SearchCommand works before any input.
    /// </summary>
    private string searchText = string.Empty;

    private bool hasSearchResult;

    public ObservableRangeCollection<SearchResult> SearchResults { get; set; }

    public ObservableRangeCollection<Discovery> Discoveries { get; set; }

    public string SearchText
    {
        get => searchText;
        set => SetProperty(ref searchText, value, "SearchText");
    }

    public bool HasSearchResults
    {
        get => hasSearchResult;
        set => SetProperty(ref hasSearchResult, value, "HasSearchResults");
    }

    public SearchViewModel()
    {
        SearchResults = new ObservableRangeCollection<SearchResult>();
        Discoveries = new ObservableRangeCollection<Discovery>();

        this.InitializeDiscoveries();
    }

    /// <summary>
    /// A call made while a search is running returns at once. query records the text being searched
    /// so the finally block can tell whether that text went stale.
    /// </summary>
    public ICommand SearchCommand => new Command(
            async () =>
            {
	            if (!this.IsBusy)
	            {
                    var query = this.SearchText;
                    IsBusy = true;
                    try
                    {
	                    if (searchText.Length > 0)
	                    {
		                    // Takes the first two letters of the UI culture name, so "nl-NL"
		                    // becomes "nl". A culture name shorter than two characters makes
		                    // Substring throw, and the outer catch ignores it.
		                    var culture = Thread.CurrentThread.CurrentUICulture.Name.Substring(0, 2).ToLower();

		                    // Region, country, dive-location and dive-log results are excluded;
		                    // spots, shops and user profiles are included.
		                    var latest = await this.backend.Search(new ServiceModel.SearchRequest()
								    {
									    Term = searchText,
									    Count = 20,
									    Culture = culture,
									    ActiveOnly = true,
									    ExcludeCountry = true,
									    ExcludeDiveLocation = true,
									    ExcludeDiveLog = true,
									    ExcludeRegion = true,
									    ExcludeUserProfile = false,
									    SelectableOnly = false,
									    ExcludeShop = false,
									    ExcludeSpot = false
								    })
							    .ConfigureAwait(true);

		                    // Builds a flat list in which each non-empty kind gets a header item
		                    // first, in the order regions, dive spots, shops, user profiles; other
		                    // kinds are dropped. For example, 2 spots and 1 profile give 5 items:
		                    // header, spot, spot, header, profile.
		                    var results = new List<SearchResult>();

		                    // Header - Regions
		                    var resultRegions = latest.Where(x => x.Kind == SearchResultKind.Region);
                                if (resultRegions.Any())
		                    {
			                    results.Add(new SearchResult() { Kind = SearchResultKind.Header, Text = LanreVik.Resx.AppResources.Search_Regions  });
			                    results.AddRange(resultRegions);
		                    }

		                    var resultSpots = latest.Where(x => x.Kind == SearchResultKind.DiveSpot);
		                    if(resultSpots.Any())
		                    {
			                    results.Add(new SearchResult() { Kind = SearchResultKind.Header, Text =  LanreVik.Resx.AppResources.Search_DiveSpots });
			                    results.AddRange(resultSpots);
		                    }

		                    var resultsShops = latest.Where(x => x.Kind == SearchResultKind.Shop);
		                    
		                    if(resultsShops.Any())
		                    {
			                    results.Add(new SearchResult() { Kind = SearchResultKind.Header, Text = LanreVik.Resx.AppResources.Search_Shops });
			                    results.AddRange(resultsShops);
		                    }

		                    var resultUserProfile = latest.Where(x => x.Kind == SearchResultKind.UserProfile);
		                    
		                    if(resultUserProfile.Any())
		                    {
			                    results.Add(new SearchResult() { Kind = SearchResultKind.Header, Text = LanreVik.Resx.AppResources.Search_UserProfiles });
			                    results.AddRange(resultUserProfile);
		                    }
		                    
		                    // A failure while replacing the bound list is ignored, and
		                    // HasSearchResults is still set from the built list.
		                    try {
							    SearchResults.ReplaceRange(results);
						    }
						    catch (Exception)
						    {
						    }

		                    // HasSearchResults is false when nothing came back, which shows the
		                    // no-results block.
		                    this.HasSearchResults = results.Count > 0;
	                    }
	                    else
	                    {
		                    // Empty text only clears the flag; the previous results stay in
		                    // SearchResults.
		                    this.HasSearchResults = false;
	                    }
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
	                    // IsBusy must be false before the re-run, or the guard at the top would
	                    // skip it. For example, while the request for "wre" is in flight the user
	                    // types "wreck"; the texts differ here, so the search runs again with
	                    // "wreck".
	                    IsBusy = false;

	                    if (this.SearchText != query)
	                    {
		                    this.SearchCommand.Execute(null);
	                    }
                    }
	            }
            });

    /// <summary>
    /// Hides a base member of the same name. Dive spots are fetched by Reference and shops by the
    /// result's Text. Profiles open as a modal only when a Reference is present, and header and
    /// region items do nothing.
    /// </summary>
    public new ICommand ItemSelectedCommand => new Command(
        async (parameter) =>
        {
	        switch ((parameter as SearchResult).Kind)
	        {
		        case SearchResultKind.DiveSpot:
                        var diveSpot = await this.backend
                                            .GetSpot((parameter as SearchResult)
                                                .Reference);
                        await App.NavigationService.PopModal();
                        await App.NavigationService.NavigateTo("SpotPage", diveSpot);
			        break;
		        case SearchResultKind.Shop:
			        var shop = await this.backend.GetShop((parameter as SearchResult).Text);
					await App.NavigationService.PopModal();
			        await App.NavigationService.NavigateTo("ShopPage", shop);
			        break;
		        case SearchResultKind.UserProfile:
			        var reference = (parameter as SearchResult).Reference;
			        if (reference != null)
			        {
                        await App.NavigationService.PopModal();
				        await App.NavigationService.ShowModal("ProfilePage", reference);
			        }

			        break;
	        }
        });

    /// <summary>
    /// Closes the modal before asking for the current location, then passes that location to the
    /// nearby-spots page.
    /// </summary>
    public ICommand ShowNearbySpotsCommand
        => new Command(
            async () =>
            {
                await App.NavigationService.PopModal();

                var location = await Geolocation.GetLocationAsync();
                await App.NavigationService.NavigateTo("NearbySpotsPage", 
                    new NearbySpotsPageParameters()
                    {
                        Location = location
                    });

			});

	/// <summary>
	/// Can execute only while no search is running.
	/// </summary>
	public ICommand AddNewSpotsCommand
		=> new Command<object>(
			async (object x) =>
			{
				await App.NavigationService.ShowModal("PortalInterstitialPage", null);
			},
			(obj) => !IsBusy);

    /// <summary>
    /// Reuses the base class command that closes the modal.
    /// </summary>
    public ICommand BackCommand => this.PopModalCommand;

    /// <summary>
    /// Builds two fixed groups, spot collections and then regions. Each item's Kind picks its route
    /// in NavigateToDiscoveryCommand, and regions pass on their Reference as the key.
    /// </summary>
    private void InitializeDiscoveries()
    {
	    var initDiscoveries = new List<Discovery>();
	    

	    initDiscoveries.Add(new Discovery()
	    {
		    Title = "Highlights",
		    Items = new List<DiscoveryItem>
		    {
			    new DiscoveryItem()
			    {
				    // Spots items are passed whole to DiscoverySpotsPage.
				    Kind = DiscoveryItemKind.Spots,
				    Title = "Geschikt voor mindervaliden",
				    ImageUrl = "https://www.diveguide.example/assets/cache/data/partner-banners/eiland-4-max-w1400.jpg",
				    Reference = "REF1MIVA"
			    },
			    new DiscoveryItem()
			    {
				    Kind = DiscoveryItemKind.Spots,
				    Title = "Duikstekken met faciliteiten",
				    ImageUrl = "https://www.diveguide.example/assets/cache/data/partner-banners/kotter-en-duiker-max-w1400.JPG",
				    Reference = "REF2DUFA"
			    },
			    new DiscoveryItem()
			    {
				    Kind = DiscoveryItemKind.Spots,
				    Title = "Dichtbij parkeren",
				    ImageUrl = "https://www.diveguide.example/assets/cache/data/partner-banners/duiklessen-max-w1400.JPG",
				    Reference = "REF3DIPA"
			    },
			    new DiscoveryItem()
			    {
				    Kind = DiscoveryItemKind.Spots,
				    Title = "Diepzee duiken",
				    ImageUrl = "https://www.diveguide.example/assets/cache/data/partner-banners/malta-foto-st-nicholas-bay-max-w1400.jpg",
				    Reference = "REF4DIDU"
			    }
		    }
	    });

	    initDiscoveries.Add(new Discovery()
	    {
		    Title = "Populaire provincies",
		    Items = new List<DiscoveryItem>
		    {
			    new DiscoveryItem()
			    {
				    // Region items hand only their Reference to RegionPage.
				    Kind = DiscoveryItemKind.Region,
				    Title = "Zeeland",
				    ImageUrl = "https://images.travel.example/regions/zeeland.jpg",
				    Reference = "REF5ZEEL"
			    },
			    new DiscoveryItem()
			    {
				    Kind = DiscoveryItemKind.Region,
				    Title = "Groningen",
				    ImageUrl = "https://images.travel.example/regions/groningen.jpg",
				    Reference = "REF6GRON"
			    },
			    new DiscoveryItem()
			    {
				    Kind = DiscoveryItemKind.Region,
				    Title = "Noord-Holland",
				    ImageUrl = "https://images.travel.example/regions/noord-holland.jpg",
				    Reference = "REF7NOHO"
			    },
			    new DiscoveryItem()
			    {
				    Kind = DiscoveryItemKind.Region,
				    Title = "Gelderland",
				    ImageUrl = "https://images.travel.example/regions/gelderland.jpg",
				    Reference = "REF8GELD"
			    }
		    }
	    });

        // Added once; nothing in this class changes Discoveries afterward.
        Discoveries.AddRange(initDiscoveries, NotifyCollectionChangedAction.Add);
    }

    public ICommand NavigateToDiscoveryCommand => new Command(
        async (parameter) =>
        {
            // The modal is closed before routing, so any Kind other than Spots or Region only
            // closes it.
            var discoveryItem = parameter as DiscoveryItem;
            await App.NavigationService.PopModal();
            switch (discoveryItem.Kind)
            {
                case DiscoveryItemKind.Spots:
                    await App.NavigationService.NavigateTo("DiscoverySpotsPage", discoveryItem);
                    break;
                case DiscoveryItemKind.Region:
                    await App.NavigationService.NavigateTo("RegionPage", discoveryItem.Reference);
                    break;
            }
        }
);
}
