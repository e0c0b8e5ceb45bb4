/*
 * Wraps one shared chart as a sponsor product, identified by the chart's Uuid, with Id fixed at 0
 * and the name taken from the chart title. Url and CanShare depend on the share-link service being
 * ready. Invalidated is raised on each readiness change, and Dispose detaches from the service.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Chart.SharedCharts;
using Mobile.Domain.Invite.SponsorProducts;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services;

namespace Mobile.Infrastructure.Invite.SponsorProducts;

[Export(InstanceKind.Instance, typeof(ISponsorProductSharedChart))]
public class SponsorProductSharedChart : ISponsorProductSharedChart
{
	private readonly ISharedChart _sharedChart;
	private readonly IUserShareLinkService _userShareLinkService;

	public SponsorProductSharedChart(ISharedChart sharedChart,
		IUserShareLinkService userShareLinkService)
	{
		_sharedChart = sharedChart;
		_userShareLinkService = userShareLinkService;

		_userShareLinkService.IsReadyChanged += RaiseInvalidated;
	}

	public SponsorProductType ProductType => SponsorProductType.SharedChart;
	/// <summary>
	/// Id stays 0 because a selected shared chart is found again by its Uuid, not by its Id, when
	/// the selection is restored.
	/// </summary>
	public long Id => 0;
	public string? Uuid => _sharedChart.Uuid;
	public string ProductName => _sharedChart.Title;
	public string ProductTypeName => MobileStrings.Stream;
	public string Url => _userShareLinkService.IsReady ? _userShareLinkService.GetSharedChartUrl(_sharedChart) : string.Empty;
	public bool CanShare => _userShareLinkService.IsReady;

	public event Action? Invalidated;

	public Task Share()
	{
		return _userShareLinkService.ShareSharedChart(_sharedChart);
	}

	private void RaiseInvalidated()
	{
		Invalidated?.Invoke();
	}

	public void Dispose()
	{
		_userShareLinkService.IsReadyChanged -= RaiseInvalidated;
	}
}
