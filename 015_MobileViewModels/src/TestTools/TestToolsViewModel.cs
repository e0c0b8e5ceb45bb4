/*
 * Assembles the test-tools menu. The constructor creates one item view model per tool and appends
 * each to _itemsList in a fixed order, mostly through testToolsItemViewModelFactory with a title,
 * a command and an optional icon. Some commands come from injected Func factories, each invoked
 * once here; others are inline MobileRelayCommand lambdas over injected services. A few items
 * depend on the build configuration type or on the platform. The finished list is exposed as
 * Items, and Dispose disposes every item before the collection and the base view model.
 */
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Services;
using Mobile.ViewModels.Apps.CommonPages.EmbeddedWebView;
using Mobile.ViewModels.Apps.Menu.Items.Commands.TestTools;
using Mobile.ViewModels.Apps.Menu.Items.LogLevels;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.TestTools.BugTemplate;
using Mobile.ViewModels.TestTools.Charts;
using Mobile.ViewModels.TestTools.HapticPattern;
using Mobile.ViewModels.TestTools.Memory;
using Mobile.ViewModels.TestTools.NewBPA;
using Mobile.ViewModels.TestTools.StartupPerformance;
using Mobile.ViewModels.TestTools.UIThreadPolicyViolation;
using Mobile.ViewModels.Validation;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Services;
using Core.Tools.Threading.Dispatcher;
using Mobile.LocalizedStrings;
using System;
using System.Collections.Generic;

namespace Mobile.ViewModels.TestTools;

/// <summary>
/// Exported as a singleton, so the item list and its command instances are built once by the
/// container and then reused.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ITestToolsViewModel))]
public class TestToolsViewModel : PageViewModel<EmptyViewModelParameter>, ITestToolsViewModel
{
    /// <summary>
    /// Interpolating the literal 20 produces "Crash Test 20 Sec". This public static value is also
    /// used below as the title of the timed crash item.
    /// </summary>
    public static readonly string CrashTestSeconds = $"Crash Test {20} Sec";

    /// <summary>
    /// Holds the items in insertion order. Dispose walks this list, rather than Items, to dispose
    /// each item.
    /// </summary>
    private readonly List<ITestToolsItemViewModel> _itemsList = new List<ITestToolsItemViewModel>();

    public TestToolsViewModel(
        IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        ITestToolsItemViewModelFactory testToolsItemViewModelFactory,
        IBuildConfiguration buildConfiguration,
        INavigationService navigationService,
        Func<IThrowAndHandleUnobservedTaskExceptionCommand> throwAndHandleUnobservedTaskExceptionCommandFactory,
        Func<ICrashTestWithTimeoutCommand> crashTestWithTimeoutCommandFactory,
        Func<ICheckRaiseEventWithoutSubscribersCommand> checkRaiseEventWithoutSubscribersCommandFactory,
        Func<IUIThreadPolicyViolationToggleCommand> uiThreadPolicyViolationToggleCommandFactory,
        Func<IInvalidateAuthTokenTestToolCommand> invalidateAuthTokenCommandFactory,
        Func<ICollectGarbageCommand> collectGarbageCommandFactory,
        Func<IShowCurrentBrokerConfigurationCommand> showCurrentBrokerConfigurationCommandFactory,
        Func<IShowAllFlagsCommand> showAllFlagsCommandFactory,
        Func<IShowUITweakToolsCommand> showUITweakToolCommandFactory,
        Func<IToggleChartTestToolsCommand> toggleChartTestToolsCommandFactory,
        Func<ITogglePerformanceMonitorCommand> togglePerformanceMonitorCommandFactory,
        Func<IMarkMemoryMeasurementEnableCommand> markMemoryMeasurementEnableCommandFactory,
        Func<IToggleMemoryMonitorCommand> toggleMemoryMonitorCommandFactory,
        Func<IMarkMemoryCommand> markMemoryCommandFactory,
        Func<IMemoryReportCommand> memoryReportCommandFactory,
        Func<IShareBugTemplateLinkCommand> createBugTemplateCommandFactory,
        Func<IShowPromptReviewDialogCommand> showPromptReviewDialogCommandFactory,
        Func<IDownloadNewBpaProxyListCommand> downloadNewBpaProxyListCommandFactory,
        IChartSourceImmediateUnloadProvider chartSourceImmediateUnloadProvider,
        IToastService toastService,
        IDialogService dialogService,
        IPlatformKindProvider platformKindProvider,
        Func<IToggleLogLevelMenuItemViewModel> toggleLogLevelMenuItemViewModelFactory,
        IShowDialogOnAppVersionMismatchService showDialogOnAppVersionMismatchService,
        IValidationAdapterFactory validationAdapterFactory,
        IKillApplicationService killApplicationService,
        IUsaResidencyPersistenceService usaResidencyPersistenceService,
        IChartColorSchemeManager chartColorSchemeManager
        )
        : base(
            mainThreadDispatcher,
            privateCancellationTokenFactory,
            validationAdapterFactory
        )
    {
        // This check depends on the runtime type of the build configuration, unlike the later
        // checks that ask platformKindProvider.
        if (buildConfiguration is IDroidBuildConfiguration)
        {
            // On this build configuration, the startup report is the first item in the list; it
            // pushes the startup performance view model.
            _itemsList.Add(
                testToolsItemViewModelFactory.Create(
                    "Startup Report",
                    new MobileRelayCommand(() => navigationService.Push(typeof(IStartupPerformanceTestToolViewModel))), MenuIconType.Report));
        }

        // The exception is thrown directly from the command's action, with no handler in this
        // class.
        _itemsList.Add(testToolsItemViewModelFactory.Create("Crash Test", new MobileRelayCommand(() => throw new Exception("Crash test")), MenuIconType.Danger));
        // The throwing lambda runs through mainThreadDispatcher.ExecuteAsync under the name
        // "DispatchCrashTestInMainThread". The failure therefore happens inside the dispatched
        // work, not in the command's own action.
        _itemsList.Add(
            testToolsItemViewModelFactory.Create(
                "Dispatch Crash Test to Main Thread",
                new MobileRelayCommand(
                    () =>
                        mainThreadDispatcher.ExecuteAsync(
                            () => throw new Exception("Dispatch Crash Test to Main Thread button was pressed. Exception was thrown manually. Report in obdaVia should be ignored")
                            , "DispatchCrashTestInMainThread"
                        )
                ), MenuIconType.Danger));
        // Commands from Func factories are created at construction time, one instance per item.
        _itemsList.Add(testToolsItemViewModelFactory.Create("Throw unobserved task exception and handle it", throwAndHandleUnobservedTaskExceptionCommandFactory(), MenuIconType.Danger));
        _itemsList.Add(testToolsItemViewModelFactory.Create(CrashTestSeconds, crashTestWithTimeoutCommandFactory(), MenuIconType.Danger));
        _itemsList.Add(testToolsItemViewModelFactory.Create("Raise event without subscription", checkRaiseEventWithoutSubscribersCommandFactory()));
        _itemsList.Add(testToolsItemViewModelFactory.Create("Toggle UI Thread Violation", uiThreadPolicyViolationToggleCommandFactory()));
        _itemsList.Add(testToolsItemViewModelFactory.Create("Invalidate AuthToken", invalidateAuthTokenCommandFactory()));
        // Opens the generic error message box through dialogService, using a localized title, text
        // and close label.
        _itemsList.Add(
            testToolsItemViewModelFactory.Create(
                "Show something went wrong dialog from Login Screen",
                new MobileRelayCommand(
                    () =>
                        dialogService.ShowMessageBoxAsync(MobileStrings.Error, MobileStrings.ErrorOccurredPleaseTryAgainLaterIfTheProblemPersistPleaseContactSupport, MobileStrings.Close)
                )
            )
        );
        _itemsList.Add(testToolsItemViewModelFactory.Create("GC.Collect", collectGarbageCommandFactory(), MenuIconType.GC));
            
        _itemsList.Add(testToolsItemViewModelFactory.Create("Show current broker configuration", showCurrentBrokerConfigurationCommandFactory(), MenuIconType.Settings));

        _itemsList.Add(testToolsItemViewModelFactory.Create("Show testing view (all flags, input controls)", showAllFlagsCommandFactory(), MenuIconType.List));

        // Android and iOS each get one extra item here; a platform that reports neither gets
        // neither.
        if (platformKindProvider.IsAndroid)
        {
            _itemsList.Add(testToolsItemViewModelFactory.Create("Show UI Tweak Tool", showUITweakToolCommandFactory(), MenuIconType.List));
        }

        if (platformKindProvider.IsIos)
        {
            _itemsList.Add(
                testToolsItemViewModelFactory.Create(
                    "Haptic Patterns Test",
                    new MobileRelayCommand(() => navigationService.Push(typeof(IHapticPatternViewModel))), MenuIconType.Settings));
        }

        _itemsList.Add(testToolsItemViewModelFactory.Create("Toggle Chart Test Tools", toggleChartTestToolsCommandFactory()));

        // Sets the provider's UnloadImmediate flag to true and confirms with a toast. Nothing in
        // this class sets the flag back to false.
        _itemsList.Add(
            testToolsItemViewModelFactory.Create(
                "Unload Charts Sources Immediately",
                new MobileRelayCommand(
                    () =>
                    {
                        chartSourceImmediateUnloadProvider.UnloadImmediate = true;
                        toastService.ShowSingleToast("Chart sources will be unloaded immediately. This option will be set back only when application will be restarted");
                    }
                )
            )
        );

        // Calls killApplicationService.KillApplication directly, with no confirmation step.
        _itemsList.Add(
            testToolsItemViewModelFactory.Create(
                "Test 'Exit App' on US Residency",
                new MobileRelayCommand(
                    () =>
                    {
                        killApplicationService.KillApplication();
                    }
                ), MenuIconType.SignOut
            )
        );

        // Sets IsUserFromUsa to true on the persistence service. No item in this menu sets it
        // back.
        _itemsList.Add(
            testToolsItemViewModelFactory.Create(
                "Mark me as US Resident FOREVER",
                new MobileRelayCommand(
                    () =>
                    {
                        usaResidencyPersistenceService.IsUserFromUsa = true;
                    }
                ), MenuIconType.SignOut
            )
        );

        _itemsList.Add(testToolsItemViewModelFactory.Create("Performance Monitor", togglePerformanceMonitorCommandFactory()));
            
        _itemsList.Add(testToolsItemViewModelFactory.Create("Enable Memory Measurement"
            , markMemoryMeasurementEnableCommandFactory(),
            MenuIconType.EnableMemoryMeasurement));
            
        _itemsList.Add(testToolsItemViewModelFactory.Create("Memory Monitor"
            , toggleMemoryMonitorCommandFactory(),
            MenuIconType.MemoryMonitor));
            
        _itemsList.Add(testToolsItemViewModelFactory.Create("Mark Memory"
            , markMemoryCommandFactory(),
            MenuIconType.Edit));

        _itemsList.Add(testToolsItemViewModelFactory.Create("Memory Report"
            , memoryReportCommandFactory(),
            MenuIconType.Report));

        _itemsList.Add(testToolsItemViewModelFactory.Create("Share Bug Template"
            , createBugTemplateCommandFactory(),
            MenuIconType.Share));
            
        _itemsList.Add(testToolsItemViewModelFactory.Create("Show Prompt Review Dialog"
            , showPromptReviewDialogCommandFactory(),
            MenuIconType.CreatePriceAlert));
        // The method group ShowDialog is passed directly as the relay command's action.
        _itemsList.Add(testToolsItemViewModelFactory.Create("Show Version Mismatch Dialog"
            , new MobileRelayCommand(showDialogOnAppVersionMismatchService.ShowDialog),
            MenuIconType.SignOut));

        _itemsList.Add(testToolsItemViewModelFactory.Create("Download Proxy List"
            , downloadNewBpaProxyListCommandFactory(),
            MenuIconType.Download));
            
        // This item comes from its own factory rather than from testToolsItemViewModelFactory. The
        // explicit cast throws InvalidCastException if the returned object does not implement
        // ITestToolsItemViewModel.
        _itemsList.Add((ITestToolsItemViewModel)toggleLogLevelMenuItemViewModelFactory());
            
        // This item and the two that follow only push a page view model type onto
        // navigationService.
        _itemsList.Add(testToolsItemViewModelFactory.Create("Download ChartJson"
            , new MobileRelayCommand(() => navigationService.Push(typeof(IDownloadChartsViewModel))),
            MenuIconType.Share));

        _itemsList.Add(
            testToolsItemViewModelFactory.Create(
                "Open Broker Selection Page",
                new MobileRelayCommand(
                    () => navigationService.Push(typeof(IBrokerSelectionWebViewPageViewModel))),
                MenuIconType.Settings));

        _itemsList.Add(
            testToolsItemViewModelFactory.Create(
                "Open Onboarding Page",
                new MobileRelayCommand(
                    () => navigationService.Push(typeof(IOnboardingWebViewPageViewModel))),
                MenuIconType.Settings));

        // Items is built after every Add, so it is created from the complete list.
        Items = _itemsList.AsUIThreadCollection();
    }

    public IUIThreadCollection<ITestToolsItemViewModel> Items { get; }
    public override string AnalyticScreenId => "TestTools";

    /// <summary>
    /// Each item is disposed before Items and before base.Dispose, so the collection is released
    /// only after the objects it holds.
    /// </summary>
    public override void Dispose()
    {
        foreach (var itemViewModel in _itemsList)
        {
            itemViewModel.Dispose();
        }

        Items.Dispose();

        base.Dispose();
    }
}
