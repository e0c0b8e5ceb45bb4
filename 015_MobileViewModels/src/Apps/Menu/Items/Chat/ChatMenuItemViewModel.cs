/*
 * Provides the live chat menu entry. Its visibility is a calculated field that is recomputed
 * whenever the broker configuration changes or the enabled apps list is invalidated, and each
 * recomputation is followed by an IsVisible change notification. The command can execute only
 * while the item is visible; running it pushes the chat app page and closes the main menu.
 */
namespace Mobile.ViewModels.Apps.Menu.Items.Chat;

using ViewModels;
using ViewModels.Apps.ChatApp;
using ViewModels.Commands;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Domain.Application.Configuration;
using Domain.Localization;
using Domain.Parameters;
using Domain.Services.App;
using LocalizedStrings;
using Mobile.ViewModels.ValueSources;
using Services;
using Services.Navigation;

[Export(InstanceKind.SingleGlobal, new[] { typeof(IChatMenuItemViewModel) })]
public sealed class ChatMenuItemViewModel : MenuItemViewModelBase, IChatMenuItemViewModel
{
    public ChatMenuItemViewModel(
        ICurrentCultureService currentCultureService,
        IBuildConfiguration buildConfiguration,
        IBrokerConfigurationRepository brokerConfigurationRepository,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        IEnabledAppsValueSource enabledAppsValueSource,
        INavigationService navigationService,
        IMainMenuVisibilityService mainMenuVisibilityService)
        : base(currentCultureService)
    {
        _buildConfiguration = buildConfiguration;
        _brokerConfigurationRepository = brokerConfigurationRepository;
        _enabledAppsValueSource = enabledAppsValueSource;
        _navigationService = navigationService;
        _mainMenuVisibilityService = mainMenuVisibilityService;

        _brokerConfigurationRepository.CurrentBrokerConfigurationChanged += OnCurrentBrokerConfigurationChanged;
        _enabledAppsValueSource.Invalidated += RefreshVisibility;
        _isVisible = this.CreateCalculatedField(nameof(IsVisible), CalculateIsVisible);
        // CanNavigate reads IsVisible, so the command depends on the _isVisible field created just
        // above.
        Command = mobileRelayCommandFactory.Create(OnExecuteCommand, CanNavigate);
    }

    public override bool IsVisible => _isVisible.Value;

    public override string Title => MobileStrings.LiveChat;

    public override MenuIconType? MenuIconType => Services.Navigation.MenuIconType.Chat;

    private void OnExecuteCommand()
    {
        _navigationService.Push(typeof(ChatAppViewModel));
        _mainMenuVisibilityService.IsOpened = false;
    }

    private bool CanNavigate() =>
        IsVisible;

    private void OnCurrentBrokerConfigurationChanged()
    {
        RefreshVisibility();
    }

    // Because && binds tighter than ||, the item shows when the bottom menu is off and chat is
    // enabled in the build, or whenever chat sits at position 5 or later in the enabled apps list.
    // For example, with the bottom menu on, chat at position 5 shows the item and chat at position
    // 2 hides it.
    private bool CalculateIsVisible() =>
        !_brokerConfigurationRepository.CurrentBrokerConfiguration.IsBottomMenuEnabled && _buildConfiguration.ChatEnabled ||
        _enabledAppsValueSource.Value.IndexOf(AppKind.Chat) >= 5;

    // Left empty because Title is read from MobileStrings on every access, so a culture change
    // leaves nothing cached to rebuild.
    protected override void HandleCurrentCultureChanged()
    {
    }

    private void RefreshVisibility()
    {
        // The cached value is recomputed first, so handlers of the notification raised next
        // already read the new value.
        _isVisible.Refresh();
        RaiseIsVisibleChanged();
    }

    public override void Dispose()
    {
        _brokerConfigurationRepository.CurrentBrokerConfigurationChanged -= OnCurrentBrokerConfigurationChanged;
        _enabledAppsValueSource.Invalidated -= RefreshVisibility;

        Command?.Dispose();
        base.Dispose();
    }

    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;

    private readonly IBuildConfiguration _buildConfiguration;

    private readonly IEnabledAppsValueSource _enabledAppsValueSource;

    private readonly ICalculatedField<bool> _isVisible;

    private readonly IMainMenuVisibilityService _mainMenuVisibilityService;

    private readonly INavigationService _navigationService;
}
