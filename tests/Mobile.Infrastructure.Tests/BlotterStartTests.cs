/*
 * Builds the current app service and its automatic initialization service through the container,
 * with a bootstrapper that counts its starts, and then switches the selected app back and forth.
 * Only the first selection of Blotter starts the bootstrapper. Selecting Blotter again, or asking
 * for initialization afterwards, leaves the count at one.
 */
using Core.Container;
using Mobile.Domain.Services.App;
using Mobile.Domain.Services.Apps;
using Mobile.Infrastructure.Application;
using Mobile.Infrastructure.Blotter.Bootstrapper;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// The blotter's daemons start with the Blotter app's first selection, the services made by the program's container.
/// </summary>
public class BlotterStartTests
{
    [Fact]
    public void The_blotter_app_s_first_selection_starts_its_bootstrapper_and_a_later_one_does_not()
    {
        var container = new ExportContainer([typeof(CurrentAppAutomaticInitializationService).Assembly, typeof(CurrentAppService).Assembly]);
        var bootstrapper = new Bootstrapper();
        container.RegisterInstance<IBlotterFeatureBootstrapper>(bootstrapper);
        container.RegisterInstance(Stub.Of<ILastShownAppPersistenceService>());
        var apps = container.Resolve<ICurrentAppService>();
        var initialization = container.Resolve<ICurrentAppAutomaticInitializationService>();

        apps.SelectedApp = AppKind.Trade;
        // Selecting Trade starts nothing.
        Assert.Equal(0, bootstrapper.Starts);
        apps.SelectedApp = AppKind.Blotter;
        Assert.Equal(1, bootstrapper.Starts);
        apps.SelectedApp = AppKind.Trade;
        apps.SelectedApp = AppKind.Blotter;
        initialization.InitializeCurrentAppIfNeeded();
        Assert.Equal(1, bootstrapper.Starts);
    }

    /// <summary>
    /// Counts Start calls, so the asserts can see how often the blotter was started.
    /// </summary>
    private sealed class Bootstrapper : IBlotterFeatureBootstrapper
    {
        public int Starts { get; private set; }

        public void Start() => Starts++;
    }
}
