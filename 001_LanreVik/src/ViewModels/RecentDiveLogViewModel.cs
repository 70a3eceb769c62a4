/*
 * Shows the latest dive logs, for one spot or for all spots, in a carousel that is hidden while it
 * loads. The constructor stores the optional spot reference and name and subscribes to
 * "RefreshData" from HomePageViewModel. RefreshData clears the list, locks it for a premium spot
 * the user cannot open, fetches and decodes the logs, and always makes the carousel visible again
 * at the end. The commands open the full list, a log's details or a partner's website.
 */
using System.Collections.Specialized;
using System.Windows.Input;
using LanreVik.DataTemplateSelectors;
using LanreVik.Models;
using LanreVik.ServiceModel.DTO;
using LanreVik.ServiceModel.Interfaces;
using LanreVik.Services;
using LanreVik.Uitiity;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using ServiceStack;

namespace LanreVik.ViewModels;

public class RecentDiveLogViewModel : BaseViewModel, IAnimatable
{
	private readonly string spotReference;
	private readonly string spotName;
	private readonly IPartnerRepository partnerRepository = DependencyService.Get<IPartnerRepository>();
	private double carousselViewOpacity;
	private bool showName;
	

	/// <summary>
	/// Looked up on every access, unlike the repository field above.
	/// </summary>
	private IBackendService Backend => DependencyService.Get<IBackendService>();

	/// <summary>
	/// Typed by the item interface so dive logs and partner items can share one list.
	/// </summary>
	public ObservableRangeCollection<IDiveLogListItem> DiveLogs { get; } = new ();

	public double CarousselViewOpacity
	{
		get => carousselViewOpacity;
		set => SetProperty(ref carousselViewOpacity, value, "CarousselViewOpacity");
	}

	public bool ShowName
	{
		get => showName;
		set => SetProperty(ref showName, value, "ShowName");
	}

	private bool hasDiveLogs = false;
	public bool HasDiveLogs
	{
		get => hasDiveLogs;
		set => SetProperty(ref hasDiveLogs, value, "HasDiveLogs");
	}

	/// <summary>
	/// Chains with a null spot reference, which skips the premium check and makes ShowName true.
	/// </summary>
	public RecentDiveLogViewModel() : this(null)
	{
	}

	private bool isLocked = false;
	public bool IsLocked
	{
		get => isLocked;
		set => SetProperty(ref isLocked, value, "IsLocked");
	}

	public RecentDiveLogViewModel(string spotReference, string spotName = null)
	{
		this.CarousselViewOpacity = 0;
		this.spotReference = spotReference;
		this.spotName = spotName;
		this.ShowName = spotReference.IsNullOrEmpty();
		MessagingCenter.Instance.Subscribe<HomePageViewModel>(this, "RefreshData", async (sender) =>
		{
			await RefreshData();
		});
	}

    public ICommand RefreshCommand
		=> new Command(
			() =>
            {
                // Runs the refresh on the main page's dispatcher; with no application or main
                // page, nothing happens.
                Microsoft.Maui.Controls.Application.Current?.MainPage?.Dispatcher.Dispatch(async () =>
                {
                    await this.RefreshData();
				});
			});

    public async Task RefreshData()
    {
        try
        {
	        // The carousel is hidden before the list is cleared. The finally block shows it again
	        // even if a backend call throws, and that exception still propagates.
	        this.HideCarousselView();

	        DiveLogs.Clear();
	        if (this.spotReference != null)
	        {
				var spot = await this.Backend.GetSpotDetails(this.spotReference);
		        this.IsLocked = spot.Premium && !this.Backend.IsPremium;
			}

			var logs = await Backend.GetLatestLogs(0, 5, null,
				spotReference: spotReference);

	        foreach (var diveLog in logs)
	        {
		        // Remarks arrive HTML-encoded; for example "&amp;" becomes "&" before display.
		        diveLog.Remarks = System.Web.HttpUtility.HtmlDecode(diveLog.Remarks);
			}

            if (logs.Count > 0)
	        {
		        DiveLogs.AddRange(logs.ConvertAll(x => x.ConvertTo<DiveLogItem>()), NotifyCollectionChangedAction.Add);
            }
        }
        finally
        {
            // After a failure the list has already been cleared, so HasDiveLogs becomes false.
            this.HasDiveLogs = !DiveLogs.IsEmpty();
            this.ShowCarousselView();
        }
    }
	

	private void HideCarousselView()
	{
		this.CarousselViewOpacity = 0;
	}

	private void ShowCarousselView()
	{
		this.CarousselViewOpacity = 1;
	}

	private async Task AddPartner()
	{
		// Appends the next partner at the end of the list, after any dive logs.
		var partner = (PartnerItem)(await this.partnerRepository.GetNextPartner()).ConvertTo<PartnerItem>();
        this.DiveLogs.Add(partner);
	}

	/// <summary>
	/// Empty bodies that satisfy IAnimatable; no batching happens.
	/// </summary>
	public void BatchBegin()
	{
	}

	public void BatchCommit()
	{
	}

	public ICommand SeeAllCommand => new Command(async()
		=> {
			await App.NavigationService.NavigateTo("DiveLogsPage",
				new DiveLogPageParameters()
				{
					SpotReference = this.spotReference,
					SpotName = this.spotName
				});
		});

	public ICommand ShowDetailsCommand => new Command<DiveLogItem>(async (DiveLogItem diveLog) => {
		await App.NavigationService.NavigateTo("DiveLogDetailPage", diveLog);
	});

	/// <summary>
	/// Hides a base member of the same name. A null partner or a missing URL does nothing, and
	/// errors from opening the browser are ignored.
	/// </summary>
	public new ICommand ShowPartnerDetailsCommand => new Command<PartnerItem>(
		async (PartnerItem partner) =>
		{
			if (partner is null || partner.WebsiteUrl.IsNullOrEmpty())
			{
				return;
			}

			try
			{
				await Browser.OpenAsync(partner.WebsiteUrl);
			}
			catch (Exception)
			{
			}
		});
}
