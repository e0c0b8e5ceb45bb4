/*
 * Builds a row view for the symbol selector drop-down, binding a symbol item view model to a name
 * label, a status icon and the row's opacity. Instances come only from CreateAndInitialize, since
 * the constructor is private.
 */
using System.Linq.Expressions;
using Android.Views;
using Android.Widget;
using Core.Binding;
using Core.Binding.BindingContext;
using Mobile.Domain.Symbols.SymbolStatus;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Controls.SymbolSelector;

namespace Mobile.Droid.miriNex.Views.Controls
{
    public class SymbolSelectorItemView : BaseListItemView<SymbolSelectorItemView, ISymbolSelectorItemViewModel>
    {
        #region Protected Properties

        /// <summary>
        /// Looked up in the inflated content on each access rather than cached.
        /// </summary>
        private TextView SymbolNameTextView => Content.FindViewById<TextView>(Resource.Id.symbolSelectorItemView_symbolNameTextView);

        private ImageView StatusImageView => Content.FindViewById<ImageView>(Resource.Id.symbolSelectorItemView_mtVersionsStatusImageView);

        #endregion

        #region Public Methods

        /// <summary>
        /// Runs Initialize right after construction, so callers never hold an instance that skipped
        /// it. SymbolSelector passes this method to its adapter as the drop-down row factory.
        /// </summary>
        public static SymbolSelectorItemView CreateAndInitialize(
            ILayoutInflaterHolder layoutInflaterHolder,
            object dataContext,
            ViewGroup parent,
            int templateId)
        {
            var result = new SymbolSelectorItemView(layoutInflaterHolder, dataContext, parent, templateId);
            result.Initialize();
            return result;
        }
        #endregion

        #region Protected Methods

        protected override void CreateBindings(BindingDescriptionSet<SymbolSelectorItemView, ISymbolSelectorItemViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.BindText(SymbolNameTextView, vm => vm.Title);
            // The symbol state goes through SymbolStateToImageIdConverter, which picks the image
            // resource shown.
            bindingSet.BindImageResourceFromId(StatusImageView, vm => vm.SymbolStatus.Value.SymbolState, SymbolStateToImageIdConverter.Instance);

            // Disabled items are drawn at 30% opacity, and SymbolSelector also ignores taps on
            // them.
            bindingSet.BindOneWay(Content, (v, value) => v.Alpha = value ? 1f : 0.3f, vm => vm.IsEnabled);
        }
        #endregion

        #region Private Constructors

        private SymbolSelectorItemView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
            : base(layoutInflaterHolder, dataContext, parent, templateId)
        {
        }
        #endregion
    }
}
