/*
 * Picks and starts the asynchronous workflow that gives a newly authenticated user a first trading
 * account, then raises an event when that workflow succeeds. Readiness is fixed once, at
 * construction, by InternalReadyStatusProvider, which is handed to the ReadyStatusWrapper base
 * together with the settings and the sponsor repository. CreateAccount must run on the main thread
 * and only once the service is ready. For OAuth cross-broker builds it first starts a singular
 * operation that calls the cross-broker settings loading service. CreateAccountPromise then picks
 * one of five promise factories from either the broker OAuth settings or the CID settings, and the
 * trader account from a successful result is passed to AccountSuccessfullyCreated subscribers.
 */
using Core.BrokerConfiguration;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.Parameters;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.Social;
using Mobile.Infrastructure.Server.Connection.CId.Authentication.AccountCreation;
using System;
using System.Threading;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AutoCreateAccount;

/// <summary>
/// Registered as a singleton, so every caller shares one singular operation and one set of
/// AccountSuccessfullyCreated subscribers.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IAutoCreateNewTradingAccountService))]
public class AutoCreateNewTradingAccountService : ReadyStatusWrapper, IAutoCreateNewTradingAccountService, IReadyStatusProviderExtended, IReadyStatusProvider, IReadyStatusProviderBase
{
  private readonly IGuiSettings<Core.GuiSettings.Model.BrokerOAuthSettingsSection>                         _brokerOAuthSettings;
  private readonly IBuildConfiguration                                                                    _buildConfiguration;
  private readonly IGuiSettings<Core.GuiSettings.Model.CTID.CTIDSettingsSection>                           _cidSettings;
  private readonly ICreateDefaultLinkedDemoAccountPromiseFactory                                          _createDemoAccountActionFactory;
  /// <summary>
  /// Each factory takes the caller's cancellation token and builds a fresh promise for that call.
  /// </summary>
  private readonly Func<CancellationToken, ICreateDemoAndLiveAuthenticateDemoPromise>                     _createDemoAndLiveAuthenticateDemoPromiseFactory;
  private readonly Func<CancellationToken, ICreateDemoAndLiveAuthenticateLivePromise>                     _createDemoAndLiveAuthenticateLivePromiseFactory;
  private readonly Func<CancellationToken, ICreateDefaultLinkedLiveAccountPromise>                        _createLiveAccountActionFactory;
  /// <summary>
  /// Wraps the settings-loading call created in the constructor; it is started by CreateAccount and
  /// disposed in Dispose.
  /// </summary>
  private readonly ISingularAsyncOperation                                                                _singularAsyncOperation;
  private readonly ISponsorInfoRepository                                                                 _sponsorInfoRepository;
  private readonly Func<CancellationToken, IWaitForAccountPromise>                                        _waitForAccountPromiseFactory;


  public AutoCreateNewTradingAccountService(IGuiSettings<Core.GuiSettings.Model.CTID.CTIDSettingsSection>            cidSettings, IGuiSettings<Core.GuiSettings.Model.BrokerOAuthSettingsSection> brokerOAuthSettings, Func<CancellationToken, ICreateDefaultLinkedLiveAccountPromise> createLiveAccountActionFactory,
                                            ICreateDefaultLinkedDemoAccountPromiseFactory       createDemoAccountActionFactory, Func<CancellationToken,                      ICreateDemoAndLiveAuthenticateDemoPromise> createDemoAndLiveAuthenticateDemoPromiseFactory,
                                            Func<CancellationToken, ICreateDemoAndLiveAuthenticateLivePromise> createDemoAndLiveAuthenticateLivePromiseFactory, Func<CancellationToken, IWaitForAccountPromise> waitForAccountPromiseFactory,
                                            ICrossBrokerAccountCreationGuiSettingsLoadingService crossBrokerAccountCreationGuiSettingsLoadingService, IBuildConfiguration buildConfiguration, IBrokerConfigurationRepository brokerConfigurationRepository, ISingularAsyncOperationFactory singularAsyncOperationFactory, ISponsorInfoRepository sponsorInfoRepository)
    : base(cidSettings, brokerOAuthSettings, new InternalReadyStatusProvider(buildConfiguration, brokerConfigurationRepository), sponsorInfoRepository)
  {
    // Construction is asserted to happen on the main thread, as are CreateAccount and the promises
    // it builds.
    ThreadAssert.IsMain();

    _cidSettings                                      = cidSettings;
    _brokerOAuthSettings                              = brokerOAuthSettings;
    _createLiveAccountActionFactory                   = createLiveAccountActionFactory;
    _createDemoAccountActionFactory                   = createDemoAccountActionFactory;
    _createDemoAndLiveAuthenticateDemoPromiseFactory  = createDemoAndLiveAuthenticateDemoPromiseFactory;
    _createDemoAndLiveAuthenticateLivePromiseFactory  = createDemoAndLiveAuthenticateLivePromiseFactory;
    _waitForAccountPromiseFactory                     = waitForAccountPromiseFactory;
    _buildConfiguration                               = buildConfiguration;
    _sponsorInfoRepository                            = sponsorInfoRepository;
    // The lambda reads _buildConfiguration only when the operation runs, not at construction; by
    // then the field is already assigned.
    _singularAsyncOperation                           = singularAsyncOperationFactory.Create("AutoCreateNewTradingAccountService", token => crossBrokerAccountCreationGuiSettingsLoadingService.LoadAsync(_buildConfiguration.OriginalImmutableSimplifiedName, token));
  }

  /// <summary>
  /// Computes readiness once from the build and broker configuration and never updates it
  /// afterwards.
  /// </summary>
  private class InternalReadyStatusProvider : ReadyStatusProviderBase
  {
    public InternalReadyStatusProvider(IBuildConfiguration buildConfiguration, IBrokerConfigurationRepository brokerConfigurationRepository)
    : base()
    {
      // Ready when the build uses any cross-broker type, or when the current broker is not
      // suspended; for example, CrossBrokerType.None with a suspended broker gives false, and
      // CreateAccount then throws.
      IsReady = buildConfiguration.CrossBrokerType != CrossBrokerType.None || !brokerConfigurationRepository.CurrentBrokerConfiguration.IsSuspended;
    }
  }

  public IPromise<AuthenticationActionResult> CreateAccount(CancellationToken cancellationToken)
  {
    ThreadAssert.IsMain();

    // Callers must check IsReady first, because an unready service throws here instead of
    // returning a failed promise.
    if (!IsReady)
    {
      throw new InvalidOperationException("AutoCreateNewTradingAccountService is not ready");
    }

    // The loading operation is started but not awaited, so the returned promise does not wait for
    // it.
    if (_buildConfiguration.CrossBrokerType == CrossBrokerType.Oauth)
    {
      _singularAsyncOperation.Start();
    }

    // Only a successful result raises the event; a failed promise reaches the caller with no event
    // raised.
    return CreateAccountPromise(cancellationToken).OnSuccess(result => { RaiseAccountSuccessfullyCreated(result.TraderAccount); });
  }

  public event Action<ICIdTraderAccount> AccountSuccessfullyCreated;

  public override void Dispose()
  {
    base.Dispose();

    // The base wrapper is disposed before the singular operation.
    _singularAsyncOperation.Dispose();
  }

  private IPromise<AuthenticationActionResult> CreateAccountPromise(CancellationToken cancellationToken)
  {
    // With broker OAuth enabled, the choice comes from the broker OAuth section; otherwise it
    // comes from the CID section below.
    if (_buildConfiguration.IsBrokerOAuthEnabled)
    {
      Core.GuiSettings.Model.BrokerOAuthSettingsSection? brokerOAuthSettings = _brokerOAuthSettings.Section;
      var firstDemoAccountCreationMethod       = brokerOAuthSettings.FirstDemoAccountCreationMethod;

      switch (firstDemoAccountCreationMethod)
      {
      case Core.GuiSettings.Model.AccountCreation.AccountCreationMethod.AutoCreateDefaultAccountIfNotExists:
        // With auto-creation, the configured first account type decides whether a demo or a live
        // account is created; any other environment value throws.
        switch (brokerOAuthSettings.FirstAccountType)
        {
        case Core.GuiSettings.Model.EnvironmentType.Demo:
          return _createDemoAccountActionFactory.Create(cancellationToken);

        case Core.GuiSettings.Model.EnvironmentType.Live:
          return _createLiveAccountActionFactory.Invoke(cancellationToken);
        default:
          throw new ArgumentOutOfRangeException();
        }

      case Core.GuiSettings.Model.AccountCreation.AccountCreationMethod.OpenWebClientForAccountCreation:
        // Creates nothing itself and completes when an account appears in the loginable account
        // repository.
        return _waitForAccountPromiseFactory.Invoke(cancellationToken);
      default:
        throw new ArgumentOutOfRangeException();
      }
    }
    else
    {
      var cIdSettings = _cidSettings.Section;
            // Parsed as (both referral flags true) || broker selection enabled, then the ternary;
            // if that holds, the web-client path is forced over the configured method. For
            // example, live flag true, demo flag false and broker selection off falls back to
            // cIdSettings. A null repository makes both flags compare false.
            Core.GuiSettings.Model.CTID.FirstAccountCreationMethod firstViewType = _sponsorInfoRepository?.UseReferralLinkForLiveAccountCreate == true && _sponsorInfoRepository?.UseReferralLinkForDemoAccountCreate == true
        || _buildConfiguration.IsBrokerSelectionEnabled
          ? Core.GuiSettings.Model.CTID.FirstAccountCreationMethod.OpenWebClientForAccountCreation
          : cIdSettings.FirstAccountCreationMethod;
      switch (firstViewType)
      {
      case Core.GuiSettings.Model.CTID.FirstAccountCreationMethod.AutoCreateDefaultDemoAccountIfNotExists:
        return _createDemoAccountActionFactory.Create(cancellationToken);
      
      case Core.GuiSettings.Model.CTID.FirstAccountCreationMethod.AutoCreateDefaultLiveAccountIfNotExists:
        return _createLiveAccountActionFactory.Invoke(cancellationToken);
      
      // The two combined options create both accounts and differ only in which account's result is
      // returned.
      case Core.GuiSettings.Model.CTID.FirstAccountCreationMethod.AutoCreateDefaultDemoAndLiveAccountIfNotExists_DefaultDemoAccountAuthorized:
        return _createDemoAndLiveAuthenticateDemoPromiseFactory.Invoke(cancellationToken);
      
      case Core.GuiSettings.Model.CTID.FirstAccountCreationMethod.AutoCreateDefaultDemoAndLiveAccountIfNotExists_DefaultLiveAccountAuthorized:
        return _createDemoAndLiveAuthenticateLivePromiseFactory.Invoke(cancellationToken);
      
      case Core.GuiSettings.Model.CTID.FirstAccountCreationMethod.OpenWebClientForAccountCreation:
        return _waitForAccountPromiseFactory.Invoke(cancellationToken);
      default:
        // Any creation method not listed above throws.
        throw new ArgumentOutOfRangeException();
      }
    }
  }


  private void RaiseAccountSuccessfullyCreated(ICIdTraderAccount traderAccount)
  {
    AccountSuccessfullyCreated.Raise(traderAccount);
  }
}
