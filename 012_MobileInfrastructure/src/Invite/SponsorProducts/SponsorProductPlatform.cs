/*
 * Represents the platform itself as a sponsor product: id 0, no uuid, the build's product name,
 * and sharing through the share-link service. Url and CanShare follow the service's readiness.
 * Invalidated fires whenever that readiness changes so that consumers read them again, and Dispose
 * removes the subscription.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Invite.SponsorProducts;
using Mobile.ViewModels.Services;

namespace Mobile.Infrastructure.Invite.SponsorProducts;

[Export(InstanceKind.Instance, typeof(ISponsorProductPlatform))]
public class SponsorProductPlatform : ISponsorProductPlatform
{
	private readonly IUserShareLinkService _userShareLinkService;

	public SponsorProductPlatform(IBuildConfiguration buildConfiguration,
		IUserShareLinkService userShareLinkService)
	{
		_userShareLinkService = userShareLinkService;

		ProductName = buildConfiguration.ProductName;

		_userShareLinkService.IsReadyChanged += RaiseInvalidated;
	}

	public SponsorProductType ProductType => SponsorProductType.Platform;
	public long Id => 0;
	public string? Uuid => null;
	public string ProductName { get; }
	public string ProductTypeName => string.Empty;
	/// <summary>
	/// Returns an empty string instead of calling GetPlatformUrl until the service reports ready.
	/// </summary>
	public string Url => _userShareLinkService.IsReady ? _userShareLinkService.GetPlatformUrl() : string.Empty;
	public bool CanShare => _userShareLinkService.IsReady;

	public event Action? Invalidated;

	public Task Share()
	{
		return _userShareLinkService.SharePlatform();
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
