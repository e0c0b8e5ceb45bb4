/*
 * Builds the header view for the selected account in the linked-accounts selector on the alert
 * settings screen. It reuses the base template selector and swaps in an alerts-specific header
 * view.
 */
using System;
using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Views.Account.ManageAccounts;
using Mobile.ViewModels.Accounts.Selector;

namespace Mobile.Droid.miriNex.Views.Settings.Alerts
{
    public class AlertSettingsLinkedAccountsSelectorTemplateSelector : LinkedAccountsSelectorTemplateSelector
    {
        public override BaseListItemView CreateSelectedItem(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent)
        {
            // Only linked-account view models are accepted; anything else throws ArgumentException
            // carrying the actual type name.
            if (dataContext is not ILinkedAccountViewModel dataContextVm)
            {
                throw new ArgumentException(dataContext.GetType().ToString());
            }

            // The original dataContext, not the cast variable, is passed on. The check above only
            // guards the type.
            var view = new AlertsSettingsLinkedAccountHeaderView(layoutInflaterHolder, dataContext, parent, Resource.Layout.LinkedAccountSelectorHeaderItemView);
            // Initialize runs before the view is returned, so callers receive a ready view.
            view.Initialize();
            return view;
        }
    }
}
