/*
 * Supplies the copy account picker with one row type for parent account items, a factory for their
 * views, and a separate view for the closed picker. GetItemViewType, GetItemLayoutId and
 * GetViewCreator all key on the ParentAccountItemId constant. Any other view model or id throws
 * ArgumentOutOfRangeException.
 */
using System;
using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Views.Controls.ComboBoxes;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector.Items;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying.AccountSelector
{
    /// <summary>
    /// Rows of the copy account picker: one row kind, the parent (following) account. A row that
    /// still needs confirmation cannot be picked; its own marker handles the tap.
    /// </summary>
    public class AccountSelectorTemplateSelector : IExtendedTemplateSelectorForComboBox
    {
        private const int ParentAccountItemId = 0;

        public int GetItemViewType(object viewModel)
        {
            // A null view model matches no type pattern, so it falls to the discard arm and throws
            // with a null message.
            return viewModel switch
            {
                IParentAccountSelectorItemViewModel => ParentAccountItemId,
                _ => throw new ArgumentOutOfRangeException(nameof(viewModel), viewModel?.GetType().Name)
            };
        }

        public int GetItemLayoutId(int viewTypeId)
        {
            return viewTypeId switch
            {
                ParentAccountItemId => Resource.Layout.ParentAccountItemTemplate,
                _ => throw new ArgumentOutOfRangeException(nameof(viewTypeId))
            };
        }

        public Func<ILayoutInflaterHolder, object, ViewGroup, int, BaseListItemView> GetViewCreator(int viewType)
        {
            return viewType switch
            {
                ParentAccountItemId => CreateParentAccountItemView,
                _ => throw new ArgumentOutOfRangeException(nameof(viewType))
            };
        }

        public bool IsClickable(object viewModel)
        {
            // Only a parent account item whose IsConfirmationRequired is false can be picked. Any
            // other object, including null, is not clickable.
            return viewModel is IParentAccountSelectorItemViewModel { IsConfirmationRequired: false };
        }

        /// <summary>
        /// Unlike the row lookups, this does not check the data context's type. The view is
        /// initialized before it is returned.
        /// </summary>
        public BaseListItemView CreateSelectedItem(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent)
        {
            var view = new SelectedParentAccountItemView(layoutInflaterHolder, dataContext, parent);
            view.Initialize();
            return view;
        }

        private static BaseListItemView CreateParentAccountItemView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
        {
            return new ParentAccountItemView(layoutInflaterHolder, dataContext, parent, templateId);
        }
    }
}
