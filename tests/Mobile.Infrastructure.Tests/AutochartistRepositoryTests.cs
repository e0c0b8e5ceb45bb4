using Core.Tools.Cancellation;
using Mobile.Domain.Autochartist;
using Mobile.Domain.Promises;
using Mobile.Domain.Time;
using Mobile.Infrastructure.Autochartist;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// The overview's autochartist card asks the repository, which asks the loader: a load that failed stays a failure.
/// </summary>
public class AutochartistRepositoryTests
{
	[Fact]
	public void A_failed_load_is_reported_as_failed()
	{
		var loader = Stub.Of<IAutochartistLoader>(("IsReady", true),
			("LoadAsync", Promise.WithResult(new LoadingAutochartistResult(false, []))));
		var repository = new AutochartistRepository(loader, Stub.Of<ILocalTimeService>());

		LoadingAutochartistResult result = null;
		repository.GetAsync("EUR/USD", "broker", PublicCancellationToken.None).OnCompleted(r => result = r);

		Assert.False(result.Succeed);
		Assert.Empty(result.Autochartists);
	}
}
