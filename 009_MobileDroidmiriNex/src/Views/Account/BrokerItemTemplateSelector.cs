/*
 * Picks the row template for the broker combo box list. Each row view model is mapped to one of
 * three numeric view types: group header, separator or broker item. That number is then mapped to
 * a layout resource and to a factory method that builds the row view. Only broker item rows are
 * clickable. The selected-item view uses the broker item layout and is initialized before it is
 * returned. Any view model or view type that matches none of the three cases throws.
 */
using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Views.Controls.ComboBoxes;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.CreateAccount;
using System;

namespace Mobile.Droid.miriNex.Views.Account
{
    public class BrokerItemTemplateSelector : IExtendedTemplateSelectorForComboBox, IMvxTemplateSelector
    {
        /// <summary>
        /// These ids are produced by GetItemViewType and consumed by GetItemLayoutId and
        /// GetViewCreator, so all three must stay distinct and in step.
        /// </summary>
        private const int BrokerGroupItemId = 0;
        private const int SeparatorItemId = 1;
        private const int BrokerItemId = 2;

        public int GetItemViewType(object viewModel)
        {
            // Cases are tried in order, so a view model that implemented more than one of these
            // interfaces would be classed by the first match. A null viewModel matches no type
            // pattern and reaches the default.
            switch (viewModel)
            {
                case IBrokerGroupItemSelectorViewModel _:
                    return BrokerGroupItemId;
                case IBrokerSeparatorSelectorViewModel _:
                    return SeparatorItemId;
                case IBrokerItemSelectorViewModel _:
                    return BrokerItemId;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public int GetItemLayoutId(int viewTypeId)
        {
            // For example, view type 1 (SeparatorItemId) maps to ViewBrokerSelectorSeparator.
            switch (viewTypeId)
            {
                case BrokerGroupItemId:
                    return Resource.Layout.ViewBrokerSelectorBrokerGroupItem;
                case SeparatorItemId:
                    return Resource.Layout.ViewBrokerSelectorSeparator;
                case BrokerItemId:
                    return Resource.Layout.ViewBrokerSelectorBrokerItem;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Returns a method group with the signature (inflater holder, data context, parent,
        /// template id), matching the three factories below.
        /// </summary>
        public Func<ILayoutInflaterHolder, object, ViewGroup, int, BaseListItemView> GetViewCreator(int viewType)
        {
            switch (viewType)
            {
                case BrokerGroupItemId:
                    return CreateBrokerSelectorBrokerGroupItemView;
                case SeparatorItemId:
                    return CreateBrokerSelectorSeparatorView;
                case BrokerItemId:
                    return CreateBrokerSelectorBrokerItemView;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public bool IsClickable(object viewModel)
        {
            // Group headers and separators are display-only rows, so only broker items are
            // clickable.
            return viewModel is IBrokerItemSelectorViewModel;
        }

        public BaseListItemView CreateSelectedItem(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent)
        {
            // The check is against the broader IBrokerSelectorViewModel, not
            // IBrokerItemSelectorViewModel. Any other type throws an ArgumentException carrying
            // the type name.
            if (!(dataContext is IBrokerSelectorViewModel))
                throw new ArgumentException(dataContext.GetType().ToString());

            // The selected item always uses the broker item layout, whatever row type is selected.
            var brokerItemView = new BrokerSelectorBrokerItemView(layoutInflaterHolder, dataContext, parent, Resource.Layout.ViewBrokerSelectorBrokerItem);
            // Initialize is called here before returning. The three factory methods below return
            // views without calling it.
            brokerItemView.Initialize();

            return brokerItemView;
        }

        private static BaseListItemView CreateBrokerSelectorBrokerGroupItemView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
        {
            var view = new BrokerSelectorBrokerGroupItemView(layoutInflaterHolder, dataContext, parent, templateId);

            return view;
        }

        private static BaseListItemView CreateBrokerSelectorSeparatorView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
        {
            var view = new BrokerSelectorSeparatorView(layoutInflaterHolder, dataContext, parent, templateId);
            
            return view;
        }

        private static BaseListItemView CreateBrokerSelectorBrokerItemView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
        {
            var view = new BrokerSelectorBrokerItemView(layoutInflaterHolder, dataContext, parent, templateId);
            
            return view;
        }
    }
}
