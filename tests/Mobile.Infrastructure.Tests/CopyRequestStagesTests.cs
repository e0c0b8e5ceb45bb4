using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Copy;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.Parameters;
using Mobile.Domain.Time;
using Mobile.Infrastructure.Copy;
using Mobile.ViewModels.Tests;
using Mobile.Infrastructure.Copy.StrategyProviders;
using Mobile.Infrastructure.Repositories.Copy.Followers;
using Mobile.Infrastructure.Repositories.Copy.StrategyProviders;
using Mobile.Infrastructure.Translators;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// The copy app's requests open in stages: the strategy list and the plant statuses first, the
/// followers once either of those has loaded, the rest (favourite strategies) once the followers
/// have; a stage never closes again. Read from the services that send those requests, as the
/// program's container joins them to the one request-status service.
/// </summary>
public class CopyRequestStagesTests
{
    private readonly ExportContainer _container = new([typeof(CopyAvailableRequestsStatusService).Assembly]);

    public CopyRequestStagesTests()
    {
        _container.RegisterInstance(Stub.Of<ICIdCommunicator>());
        _container.RegisterInstance(Stub.Of<IStrategyProviderTranslator>());
        _container.RegisterInstance(Stub.Of<ITimeService>());
        _container.RegisterInstance(Stub.Of<IBrokerConfigurationRepository>());
        _container.RegisterInstance(Stub.Of<IStrategyProvidersSearchTypeToProtoTypeConverter>());
        _container.RegisterInstance(Stub.Of<ICIdLoggedInUserService>());
        _container.RegisterInstance(Stub.Of<ICopyAccountsRepository>());
        _container.RegisterInstance(Stub.Of<IFollowerMultiTranslator>(("IsReady", true)));
    }

    [Fact]
    public void Followers_open_after_the_first_stage_loaded_and_the_rest_after_the_followers()
    {
        var status = _container.Resolve<ICopyAvailableRequestsStatusService>();
        var open = OpenRequests(("strategies", _container.Resolve<IFilteredStrategyProviderLoader>()),
            ("followers", _container.Resolve<IFollowersLoadingService>()),
            ("favorites", _container.Resolve<IFavoriteStrategyProviderLoader>()));
        Assert.Equal("strategies", open());

        status.SetPlantStatusesLoaded();
        Assert.Equal("strategies followers", open());
        status.SetFilteredStrategiesLoaded();
        Assert.Equal("strategies followers", open());

        status.SetFollowersLoaded();
        Assert.Equal("strategies followers favorites", open());
        status.SetFilteredStrategiesLoaded();
        status.SetPlantStatusesLoaded();
        Assert.Equal("strategies followers favorites", open());
    }

    private static Func<string> OpenRequests(params (string Name, IReadyStatusProviderBase Service)[] services) =>
        () => string.Join(" ", services.Where(s => s.Service.IsReady).Select(s => s.Name));
}
