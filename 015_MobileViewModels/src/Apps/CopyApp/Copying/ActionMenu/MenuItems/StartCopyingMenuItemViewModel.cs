/*
 * Menu item that starts copying a strategy provider from another account. It builds its navigation
 * parameters from the provider once, sets no visibility rule and subscribes to no events, so
 * disposal only releases the command.
 */
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.ActionMenu;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.ActionMenu.MenuItems
{
    [Export(InstanceKind.Transient, typeof(IStartCopyingMenuItemViewModel))]
    public class StartCopyingMenuItemViewModel : ActionMenuItemViewModel, IStartCopyingMenuItemViewModel
    {
        public StartCopyingMenuItemViewModel(IStrategyProvider provider, INavigationCommandFactory navigationCommandFactory)
        {
            var parameter = StartCopyingViewModelParameters.CreateFrom(provider);
            // This Create overload takes no CanExecute delegate, unlike the follower items.
            Command = navigationCommandFactory.Create(typeof(StartCopyingViewModel), parameter);
        }

        public override string Caption => MobileStrings.StartCopying;

        /// <summary>
        /// The subtitle wraps the localized text in parentheses.
        /// </summary>
        public override string Subtitle => "(" + MobileStrings.FromAnotherAccount + ")";

        public override IMobileCommand Command { get; }

        public override void Dispose()
        {
            Command.Dispose();
            base.Dispose();
        }
    }
}
