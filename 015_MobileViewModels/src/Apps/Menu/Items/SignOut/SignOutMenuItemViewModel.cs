using Core.Container;
using Mobile.Domain.Application;
using Mobile.Domain.Localization;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Menu.Items.Commands;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.Menu.Items.SignOut
{
    /// <summary>
    /// Side-menu entry that logs out (the shared logout command), shown unless the build disables the sign-out
    /// button. The command is shared by every logout entry, so the entry does not dispose it.
    /// </summary>
    [Export(InstanceKind.FixedPerScope, typeof(ISignOutMenuItemViewModel))]
    public sealed class SignOutMenuItemViewModel : MenuItemViewModelBase, ISignOutMenuItemViewModel
    {
        private readonly ILogoutService _logoutService;

        public SignOutMenuItemViewModel(ILogoutCommand logoutCommand, ILogoutService logoutService, ICurrentCultureService currentCultureService)
            : base(currentCultureService)
        {
            _logoutService = logoutService;
            Command = logoutCommand;
        }

        public override bool IsVisible => _logoutService.IsAllowed;

        public override string Title => MobileStrings.Log_out;

        public override MenuIconType? MenuIconType => Services.Navigation.MenuIconType.SignOut;
    }
}
