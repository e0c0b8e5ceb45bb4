/*
 * Maps every linked-account view model to a single row type, then turns that type into a layout
 * and a view factory, and builds the header view shown in the closed box. GetItemViewType's result
 * is what GetItemLayoutId and GetViewCreator receive, so all three must agree on the same id. Any
 * other view model or id throws ArgumentOutOfRangeException.
 */
using System;
using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Views.Controls.ComboBoxes;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Accounts.Selector;

namespace Mobile.Droid.miriNex.Views.Account.ManageAccounts
{
    /// <summary>
    /// Rows of a linked-accounts combo box: each account is a LinkedAccountItemView, and the closed
    /// box shows the selected account as a LinkedAccountHeaderView.
    /// </summary>
    public class LinkedAccountsSelectorTemplateSelector : IExtendedTemplateSelectorForComboBox, IMvxTemplateSelector
    {
        /// <summary>
        /// The only row type. Its value 0 is the id that GetItemLayoutId and GetViewCreator expect
        /// back from GetItemViewType.
        /// </summary>
        private const int LinkedAccountItemId = 0;

        public int GetItemViewType(object viewModel)
        {
            if (viewModel is ILinkedAccountViewModel)
            {
                return LinkedAccountItemId;
            }

            // A null view model also ends here, and the exception message is then null because of
            // the null-conditional.
            throw new ArgumentOutOfRangeException(nameof(viewModel), viewModel?.GetType().ToString());
        }

        public int GetItemLayoutId(int viewTypeId)
        {
            if (viewTypeId == LinkedAccountItemId)
            {
                return Resource.Layout.LinkedAccountItemView;
            }

            throw new ArgumentOutOfRangeException(nameof(viewTypeId), viewTypeId, null);
        }

        public Func<ILayoutInflaterHolder, object, ViewGroup, int, BaseListItemView> GetViewCreator(int viewType)
        {
            if (viewType == LinkedAccountItemId)
            {
                return (layoutInflaterHolder, dataContext, parent, templateId) => new LinkedAccountItemView(layoutInflaterHolder, dataContext, parent, templateId);
            }

            throw new ArgumentOutOfRangeException(nameof(viewType), viewType, null);
        }

        /// <summary>
        /// An unavailable account cannot be picked.
        /// </summary>
        public bool IsClickable(object viewModel) => viewModel is ILinkedAccountViewModel { IsUnavailable: false };

        /// <summary>
        /// Being virtual, it can be overridden to build another header. Unlike rows from
        /// GetViewCreator, which go out straight from their constructor, the header is initialized
        /// before it is returned.
        /// </summary>
        public virtual BaseListItemView CreateSelectedItem(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent)
        {
            if (dataContext is not ILinkedAccountViewModel)
            {
                throw new ArgumentException(dataContext?.GetType().ToString());
            }

            var view = new LinkedAccountHeaderView(layoutInflaterHolder, dataContext, parent, Resource.Layout.LinkedAccountHeaderView);
            view.Initialize();
            return view;
        }
    }
}
