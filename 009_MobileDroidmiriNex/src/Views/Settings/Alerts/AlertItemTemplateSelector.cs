/*
 * Picks the list-item layout and view holder for each alert settings row. GetItemKind maps an
 * item's view-model interface to an AlertTypeKind, and the base selector then looks that kind up
 * in the two dictionaries below. Every kind must have an entry in both dictionaries.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.ViewModels.Settings.Alerts;
using Mobile.ViewModels.Settings.Alerts;

namespace Mobile.Droid.miriNex.Views.Settings.Alerts
{
    public class AlertItemTemplateSelector : TemplateSelectorBase<AlertTypeKind>
    {
        protected override AlertTypeKind GetItemKind(object item)
        {
            // Patterns are tried top to bottom, so an item that implements several of these
            // interfaces gets the first kind that matches. Any other type throws
            // InvalidOperationException instead of falling back to a default layout.
            return item switch
            {
                IMarginCallEmailAlertViewModel => AlertTypeKind.MarginCall,
                IDailyAccountStatusAlertViewModel => AlertTypeKind.PushOnly,
                IPushAndEmailAlertViewModel => AlertTypeKind.PushAndEmail,
                IEmailAlertViewModel => AlertTypeKind.EmailOnly,
                _ => throw new InvalidOperationException($"Can't determinate alert type kind for {item.GetType()}")
            };
        }

        /// <summary>
        /// All four kinds share one layout, so rows differ only in the view holder that binds them.
        /// </summary>
        protected override Dictionary<AlertTypeKind, int> ViewKindToLayoutIdDictionary { get; } = new()
        {
            { AlertTypeKind.EmailOnly, Resource.Layout.AlertItemView },
            { AlertTypeKind.PushOnly, Resource.Layout.AlertItemView },
            { AlertTypeKind.PushAndEmail, Resource.Layout.AlertItemView },
            { AlertTypeKind.MarginCall, Resource.Layout.AlertItemView }
        };

        /// <summary>
        /// Each factory closes its view holder over a concrete view-model type. The pairing must
        /// stay consistent with the interface checks in GetItemKind.
        /// </summary>
        protected override Dictionary<AlertTypeKind, ViewHolderFactory> ViewKindToViewHolderFactoryDictionary { get; } = new()
        {
            { AlertTypeKind.EmailOnly, (view, context) => new EmailAlertItemViewHolder<EmailStatementSettingViewModel>(view, context) },
            { AlertTypeKind.PushOnly, (view, context) => new PushAlertItemViewHolder<DailyAccountStatusAlertViewModel>(view, context) },
            { AlertTypeKind.PushAndEmail, (view, context) => new PushAndEmailAlertItemViewHolder<EmailAlertViewModel>(view, context) },
            { AlertTypeKind.MarginCall, (view, context) => new MarginCallAlertItemViewHolder<MarginCallEmailAlertViewModel>(view, context) }
        };
    }
}
