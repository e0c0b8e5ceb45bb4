using Core.Binding.Core;
using Mobile.Domain.Analytic;
using Mobile.Domain.Blotter.Events;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Blotter.ValueSources;
using Mobile.ViewModels.Commands.ManageAccount;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Apps.Blotter.Items.CtidLogin;

/// <summary>
/// A sign-in to the user's account in the feed: the application, device, city and address it came from, its time and
/// place; the command opens the account's sessions page.
/// </summary>
public sealed class CtidLoginItemViewModel : BlotterItemViewModelBase, ICtidLoginItemViewModel
{
    public CtidLoginItemViewModel(
        ICtidLoginItem blotterItem,
        IBlotterTimeValueSourceFactory blotterTimeValueSourceFactory,
        IManageAccountCommandFactory manageAccountCommandFactory,
        IAnalyticService analyticService)
        : base(blotterItem, blotterTimeValueSourceFactory, analyticService)
    {
        Application = blotterItem.Application;
        Device = blotterItem.Device;
        City = blotterItem.City;
        IpAddress = blotterItem.IpAddress;
        Coordinate = new MapCoordinate(blotterItem.Latitude, blotterItem.Longitude);
        ManageSessionsCommand = manageAccountCommandFactory.CreateManageSessionsCommand(null);
    }

    public string Application { get; }
    public string Device { get; }
    public string City { get; }
    public string IpAddress { get; }
    public string Title => MobileStrings.Log_In;

    /// <summary>
    /// The item's own time is the sign-in time.
    /// </summary>
    public IThreadSafeValueSourceViewModel<string> SignInTimeViewModel => TimeViewModel;

    public IMobileCommand ManageSessionsCommand { get; }
    public MapCoordinate Coordinate { get; }

    public override void Dispose()
    {
        ManageSessionsCommand.Dispose();
        base.Dispose();
    }
}
