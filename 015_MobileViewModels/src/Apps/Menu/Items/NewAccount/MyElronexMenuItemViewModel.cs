/*
 * Always-visible menu item whose title comes from build configuration. Its command is created by
 * the injected factory, and it carries an external-browser additional icon.
 */
using System;
using Core.Container;
using Mobile.LocalizedStrings;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Apps.Menu.Items.Commands.Elronex;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.Menu.Items.NewAccount
{
    [Export(InstanceKind.Regular, typeof(IMyElronexMenuItemViewModel))]
    public sealed class MyElronexMenuItemViewModel : MenuItemViewModelBase, IMyElronexMenuItemViewModel
    {
        public MyElronexMenuItemViewModel(
            ICurrentCultureService currentCultureService,
            Func<IOpenMyElronexCommand> openMyElronexCommandFactory,
            IBuildConfiguration buildConfiguration) : base(currentCultureService)
        {
            // The title is read once, at construction, from build configuration rather than from
            // localized strings, so it stays fixed across culture changes.
            Title = buildConfiguration.ElronexBrokerInfo.MyElronexInfo.Title;
            Command = openMyElronexCommandFactory();
        }

        public override bool IsVisible => true;
        public override string Title { get; }
        
        public override MenuIconType? MenuIconType => Services.Navigation.MenuIconType.MyElronex;
        public override MenuAdditionalIconType? MenuAdditionalIconType => Services.Navigation.MenuAdditionalIconType.OpenInExternalBrowser;

        /// <summary>
        /// Left empty because the title isn't localized, so there is nothing to recompute.
        /// </summary>
        protected override void HandleCurrentCultureChanged()
        {
        }

        public override void Dispose()
        {
            // Command is always assigned in the constructor, so it is disposed without a null
            // check.
            Command.Dispose();
            
            base.Dispose();
        }
    }
}
