/*
 * Wraps one strategy provider as a sponsor product, taking Id and name from the provider and
 * leaving Uuid null. Sharing, Url and CanShare all go through the share-link service, and Url
 * stays empty until that service is ready. Invalidated is raised on each readiness change so that
 * consumers read both again, and Dispose unsubscribes from the service.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Invite.SponsorProducts;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services;

namespace Mobile.Infrastructure.Invite.SponsorProducts;

[Export(InstanceKind.Instance, typeof(ISponsorProductStrategy))]
public class SponsorProductStrategy : ISponsorProductStrategy
{
	private readonly IStrategyProvider _strategyProvider;
	private readonly IUserShareLinkService _userShareLinkService;

	public SponsorProductStrategy(IStrategyProvider strategyProvider,
		IUserShareLinkService userShareLinkService)
	{
		_strategyProvider = strategyProvider;
		_userShareLinkService = userShareLinkService;

		_userShareLinkService.IsReadyChanged += RaiseInvalidated;
	}

	public SponsorProductType ProductType => SponsorProductType.Strategy;
	/// <summary>
	/// This is the provider's Id, which is what gets stored and later reloaded when this product is
	/// selected.
	/// </summary>
	public long Id => _strategyProvider.Id;
	public string? Uuid => null;
	public string ProductName => _strategyProvider.Name;
	public string ProductTypeName => MobileStrings.Strategy;
	public string Url => _userShareLinkService.IsReady ? _userShareLinkService.GetStrategyUrl(_strategyProvider) : string.Empty;
	public bool CanShare => _userShareLinkService.IsReady;

	public event Action? Invalidated;

	public Task Share()
	{
		return _userShareLinkService.ShareStrategy(_strategyProvider);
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
