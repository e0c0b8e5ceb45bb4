using System;
using Core.Binding.Core;
using Core.Tools.Extensions;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.Menu.Items
{
    /// <summary>
    /// Base of the side menu entries. It follows the current culture and calls
    /// HandleCurrentCultureChanged, so entries can refresh their titles; Dispose stops that and
    /// disposes the command.
    /// </summary>
    public abstract class MenuItemViewModelBase : ViewModel, IMenuItemViewModelBase, ICurrentCultureChangedListener
    {
        private readonly ICurrentCultureService _currentCultureService;

        protected MenuItemViewModelBase(ICurrentCultureService currentCultureService)
        {
            _currentCultureService = currentCultureService;
            _currentCultureService.CurrentCultureChangedEvent.AddListener(this);
        }

        public abstract string Title { get; }

        public virtual MenuIconType? MenuIconType => null;

        public virtual MenuAdditionalIconType? MenuAdditionalIconType => null;

        public virtual bool IsVisible => true;

        /// <summary>
        /// Any entry but a separator may open the menu.
        /// </summary>
        public virtual bool IsValidTopMostItem => true;

        public IMobileCommand Command { get; protected set; }

        public virtual bool HasAccent => false;

        public virtual bool IsDangerousAction => MenuIconType == Services.Navigation.MenuIconType.Danger;

        public event Action IsVisibleChanged;

        protected void RaiseIsVisibleChanged()
        {
            IsVisibleChanged.Raise();
        }

        protected virtual void HandleCurrentCultureChanged()
        {
        }

        void ICurrentCultureChangedListener.OnCurrentCultureChanged()
        {
            HandleCurrentCultureChanged();
        }

        public override void Dispose()
        {
            _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);

            base.Dispose();
        }
    }
}
