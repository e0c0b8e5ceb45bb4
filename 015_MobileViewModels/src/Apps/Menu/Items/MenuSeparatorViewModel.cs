/*
 * Menu separator with fixed values: always visible, no title text, no icons, no command, no accent
 * or danger styling. It reports itself as not valid as the topmost menu item.
 */
using System;
using Core.Binding.Core;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.Menu.Items
{
    public class MenuSeparatorViewModel : ViewModel, IMenuSeparatorViewModel
    {
        public bool IsVisible => true;

        public bool IsValidTopMostItem => false;

        public string Title => string.Empty;

        public MenuIconType? MenuIconType => null;

        public MenuAdditionalIconType? MenuAdditionalIconType => null;

        public IMobileCommand Command => null;

        public bool HasAccent => false;

        public bool IsDangerousAction => false;

        public event Action IsVisibleChanged;

        /// <summary>
        /// Command is always null here, so the null-conditional call does nothing before the base
        /// disposal.
        /// </summary>
        public override void Dispose()
        {
            Command?.Dispose();

            base.Dispose();
        }
    }
}
