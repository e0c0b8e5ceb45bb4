/*
 * Exposes the demo account page service as one shared instance. It picks a concrete implementation
 * at construction and forwards every member to it. The constructor takes the union of both
 * implementations' dependencies, so the container can supply either one. Readiness, the readiness
 * events, the query properties and the page action all come from the chosen service, so callers
 * cannot tell which one is behind it.
 */
using Core.Container;
using Core.GuiSettings.Model;
using Core.GuiSettings.Model.AccountCreation;
using Core.Mapper;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Configurations;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.CId.ELRONEX;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.CreateAccount.Demo.ELRONEX;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.CreateAccount.Demo;

[Export(Core.Container.InstanceKind.SingleInstance, typeof(IOpenDemoAccountPageService))]
public sealed class OpenDemoAccountPageServiceProvider : IOpenDemoAccountPageService
{
    /// <summary>
    /// Fixed for the lifetime of this instance, because the build configuration is read only once,
    /// in the constructor.
    /// </summary>
    private readonly IOpenDemoAccountPageService _implementation;

    public OpenDemoAccountPageServiceProvider(
        IGuiSettings<CreateDemoAccountSettingsSection> createDemoAccountSettings,
        IElronexBrowserService elronexBrowserService,
        IBuildConfiguration buildConfiguration,
        IBrowserService browserService,
        INavigationService navigationService,
        IAddParametersToUrlServiceIfNeeded addParametersToUrlServiceIfNeeded,
        ICIdOAuthUrlService cIdUrlService,
        IDialogService dialogService,
        IAnalyticService analyticService,
        IGuiSettings<BrokerOAuthSettingsSection> brokerOAuthSettings,
        IAskUserForReloginService askUserForReloginService,
        IOAuthBrowserService oAuthBrowserService)
    {
        // Elronex builds get the Elronex service, and the remaining dependencies go unused; all
        // other builds get the general service.
        _implementation = !buildConfiguration.IsElronexBroker
            ? new OpenDemoAccountPageService(
                buildConfiguration,
                createDemoAccountSettings,
                browserService,
                navigationService,
                addParametersToUrlServiceIfNeeded,
                cIdUrlService,
                dialogService,
                analyticService,
                brokerOAuthSettings,
                askUserForReloginService,
                oAuthBrowserService)
            : new ElronexOpenDemoAccountPageService(createDemoAccountSettings, elronexBrowserService);
    }

    public bool IsReady => _implementation.IsReady;
    /// <summary>
    /// The event accessors forward add and remove, so handlers attach to the inner service's event
    /// itself. A handler must be removed with the same delegate to detach.
    /// </summary>
    public event Action IsReadyChanged
    {
        add => _implementation.IsReadyChanged += value;
        remove => _implementation.IsReadyChanged -= value;
    }
    /// <summary>
    /// Returns the inner service's event object as is, not a wrapper.
    /// </summary>
    public IEvent<IIsReadyChangedListener> IsReadyChangedEvent => _implementation.IsReadyChangedEvent;

    public event Action Ready
    {
        add => _implementation.Ready += value;
        remove => _implementation.Ready -= value;
    }

    public event Action NotReady
    {
        add => _implementation.NotReady += value;
        remove => _implementation.NotReady -= value;
    }


    /// <summary>
    /// Both flags are read on each access, so they follow the inner service's settings as those
    /// become ready.
    /// </summary>
    public bool IsDemoAccountCreationAllowed => _implementation.IsDemoAccountCreationAllowed;
    public bool CreateAccountTabOpensWebPage => _implementation.CreateAccountTabOpensWebPage;

    public Task ShowOpenDemoAccountPage()
    {
        // Returns the inner task unchanged, so its errors and completion reach the caller
        // directly.
        return _implementation.ShowOpenDemoAccountPage();
    }
}
