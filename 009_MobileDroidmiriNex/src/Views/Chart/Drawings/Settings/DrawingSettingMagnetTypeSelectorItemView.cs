/*
 * Row holder that lets the user pick a magnet type for a drawing from a drop-down. It sets up how
 * drop-down entries are built and labelled, binds the list of magnet types and the current
 * selection, and applies the localized hint during localization.
 */
using System.Linq.Expressions;
using Android.Views;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings;
using Mobile.ViewModels.Converters;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings.Settings
{
    public class DrawingSettingMagnetTypeSelectorItemView : BaseRecyclerViewHolder<MagnetTypeSelectorParameterViewModel>
    {
        public DrawingSettingMagnetTypeSelectorItemView(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }
        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<MagnetTypeSelectorParameterViewModel>, MagnetTypeSelectorParameterViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Each entry is a plain text spinner item whose item is the MagnetType itself (s =>
            // s), labelled through MagnetTypeToStringConverter. The second lambda uses the same
            // converter with a null parameter to produce the text for a selected value. Setup is
            // called before the items binding below.
            TextInputLayoutDropDown.Setup((inflater, dataContext, parent, layoutId) => PlainTextSpinnerItemView<MagnetType, MagnetType>.CreateAndInitialize(inflater, dataContext, parent, layoutId, s => s, MagnetTypeToStringConverter.Instance), s => MagnetTypeToStringConverter.Instance.Convert(s, null).ToString());

            bindingSet.BindItemsSourceAndSelectedItem(TextInputLayoutDropDown, vm => vm.MagnetTypes, vm => vm.CurrentMagnetType);
        }
        protected override void Localize(View view)
        {
            base.Localize(view);

            TextInputLayoutDropDown.SetHint(MobileStrings.Magnet);
        }

        private TextInputLayoutDropDown TextInputLayoutDropDown => FindViewById<TextInputLayoutDropDown>(Resource.Id.MagnetTypeDropDown);
    }
}
