/*
 * Wires a real NavigationService by hand over a fresh back stack, navigation state and
 * initialization service, pushes screens or screen types, and reads the back stack to check order,
 * disposal and whether closing would kill the app. The same back stack and navigation state are
 * handed both to the service and to the DeleteItemFromBackStackService, so removals made by either
 * show in the list the test reads. The third test drives NavigationQueueManager over a stubbed
 * internal service to show that one failing close does not stop the next. The nested screens only
 * record disposal, and KillApplicationRecorder only records a kill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Services;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.ThreadZone;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.BackStack;

namespace Mobile.ViewModels.Tests;

public class NavigationServiceTests
{
    [Fact]
    public void PushPutsScreensOnTopAndCloseTakesTheTopOneOff()
    {
        var backStack = new NavigationBackStackProvider();
        var navigationState = new NavigationState();
        var killApplication = new KillApplicationRecorder();
        // One initialization instance is shared by the item factory and the service, so both
        // initialize view models the same way.
        var initialization = new ThreadZoneAwareInitializationService(new UIThreadZoneDetector(), new BlockingUIThreadMarshaller(null), new ViewModelInitializationService());
        var currentApp = new CurrentAppService(new LastShownAppPersistenceService(new Lazy<LastShownAppMemento>(() => new LastShownAppMemento())));
        // The container is given no assemblies, which is enough here because this test pushes
        // ready instances, not types.
        var navigationService = new NavigationService(
            backStack,
            new BackStackItemFactory(new ExportContainer([]), initialization),
            initialization,
            navigationState,
            currentApp,
            new AcceptingBackStackStateValidationService(),
            new DeleteItemFromBackStackService(backStack, killApplication, navigationState));
        var firstScreen = new FirstScreen();
        var secondScreen = new SecondScreen();

        navigationService.Push(firstScreen);
        navigationService.Push(secondScreen);

        // The back stack lists items bottom first: the first push sits at index 0, and the top is
        // the last item.
        Assert.Equal(new INavigatableViewModel[] { firstScreen, secondScreen }, backStack.MainThreadBackStack.Select(item => item.ViewModel));
        // With two screens, closing the top still leaves one, so the app can close a screen
        // without being killed.
        Assert.True(navigationService.CanCloseWithoutKillApp());

        // Only the closed screen is taken off and disposed; the one under it stays alive.
        navigationService.TryDisposeAndClose(secondScreen);

        Assert.Same(firstScreen, Assert.Single(backStack.MainThreadBackStack).ViewModel);
        Assert.True(secondScreen.IsDisposed);
        Assert.False(firstScreen.IsDisposed);
        // With a single screen left, closing it would take the last one, so the answer turns
        // false.
        Assert.False(navigationService.CanCloseWithoutKillApp());
        // Taking the top screen off never calls the kill service.
        Assert.False(killApplication.WasKilled);
    }

    [Fact]
    public void LeavingScreensDisposesThePageMadeForThemButNotASingleInstance()
    {
        var backStack = new NavigationBackStackProvider();
        var navigationState = new NavigationState();
        var initialization = new ThreadZoneAwareInitializationService(new UIThreadZoneDetector(), new BlockingUIThreadMarshaller(null), new ViewModelInitializationService());
        var navigationService = new NavigationService(
            backStack,
            new BackStackItemFactory(new ExportContainer([typeof(SingleInstanceScreen).Assembly]), initialization),
            initialization,
            navigationState,
            new CurrentAppService(new LastShownAppPersistenceService(new Lazy<LastShownAppMemento>(() => new LastShownAppMemento()))),
            new AcceptingBackStackStateValidationService(),
            new DeleteItemFromBackStackService(backStack, new KillApplicationRecorder(), navigationState));

        navigationService.Push(typeof(SingleInstanceScreen));
        navigationService.Push(typeof(SecondScreen));
        // Both casts to FirstScreen hold because SingleInstanceScreen and SecondScreen derive from
        // it.
        var singleInstance = (FirstScreen)backStack.MainThreadBackStack[0].ViewModel;
        var page = (FirstScreen)backStack.MainThreadBackStack[1].ViewModel;
        // Resetting the back stack to FirstScreen drops the pushed screens; the page built for
        // SecondScreen is disposed, while the single instance is not, since the container keeps
        // it.
        navigationService.SetBackStack(typeof(FirstScreen));

        Assert.True(page.IsDisposed);
        Assert.False(singleInstance.IsDisposed);
        navigationService.Push(typeof(SingleInstanceScreen));
        // Pushing the single-instance type again gives back the very object built before.
        Assert.Same(singleInstance, backStack.MainThreadBackStack[^1].ViewModel);
    }

    [Fact]
    public void ANavigationThatFailsDoesNotBlockTheNextOne()
    {
        var firstScreen = new FirstScreen();
        var secondScreen = new SecondScreen();
        var closedScreens = new List<object>();
        // The stub throws only for the first screen and records every other close, so the list
        // shows which closes got through.
        var navigationService = new NavigationQueueManager(
            Stub.Of<INavigationServiceInternal>(("TryDisposeAndClose", (Func<object[], object>)(args =>
            {
                if (args[0] == firstScreen)
                {
                    throw new InvalidOperationException("The first screen cannot be closed");
                }

                closedScreens.Add(args[0]);
                return null;
            }))),
            Stub.Of<IAutomaticRedirectionTargetProvider>(),
            Stub.Of<IMultiAppBackStackService>());

        // The test expects this call not to throw and the queue to stay usable for the next close.
        navigationService.TryDisposeAndClose(firstScreen);
        navigationService.TryDisposeAndClose(secondScreen);

        Assert.Same(secondScreen, Assert.Single(closedScreens));
    }

    /// <summary>
    /// Exported as a single instance, so the container hands out one object for every resolve of
    /// this type.
    /// </summary>
    [Export(InstanceKind.SingleInstance, typeof(SingleInstanceScreen))]
    private sealed class SingleInstanceScreen : FirstScreen
    {
    }

    /// <summary>
    /// FirstScreen only records Dispose; its PropertyChanged accessors are empty, so subscribers
    /// are dropped and no change is ever raised.
    /// </summary>
    private class FirstScreen : INavigatableViewModel, IDisposable
    {
        public bool IsDisposed { get; private set; }

        public string AnalyticScreenId => GetType().Name;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged { add { } remove { } }

        public void Dispose() => IsDisposed = true;
    }

    private sealed class SecondScreen : FirstScreen
    {
    }

    /// <summary>
    /// Records whether the app kill was asked for, instead of ending the process.
    /// </summary>
    private sealed class KillApplicationRecorder : IKillApplicationService
    {
        public bool WasKilled { get; private set; }

        public void KillApplication() => WasKilled = true;
    }

    /// <summary>
    /// Accepts every root configuration by doing nothing in ValidateRoot.
    /// </summary>
    private sealed class AcceptingBackStackStateValidationService : IBackStackStateValidationService
    {
        public void ValidateRoot(IBackStackConfiguration backStackConfiguration)
        {
        }
    }
}
