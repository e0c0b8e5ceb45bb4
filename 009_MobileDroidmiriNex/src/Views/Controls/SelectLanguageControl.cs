/*
 * A bindable control that shows the selected language's flag and name and opens a language dialog
 * when tapped. The display mode is read from the XML attribute in the constructor. It is applied
 * in OnLayoutReady, where FlagOnly hides the title. The bindings connect the background click to
 * the dialog command, the title to the selected language and the flag image to the culture name
 * through a converter.
 */
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Controls.SelectLanguageControl;
using AndroidX.AppCompat.Widget;

namespace Mobile.Droid.miriNex.Views.Controls
{
    [Register("ctrader.SelectLanguageControl")]
    public class SelectLanguageControl : BindableConstraintView<SelectLanguageControl, ISelectLanguageControlViewModel>
    {
        private readonly DisplayMode _displayMode;

        /// <summary>
        /// Without attributes, _displayMode keeps its default value 0, which is Full.
        /// </summary>
        public SelectLanguageControl(Context context) : base(context, null)
        {
        }

        public SelectLanguageControl(Context context, IAttributeSet? attributeSet)
            : base(context, attributeSet)
        {
            // Reads displayMode from the layout attributes, defaulting to Full. The typed array is
            // released by the using block.
            using (TypedArray styledAttributes = context.ObtainStyledAttributes(attributeSet, Resource.Styleable.SelectLanguageControl))
            {
                _displayMode = (DisplayMode)styledAttributes.GetInt(Resource.Styleable.SelectLanguageControl_displayMode, (int)DisplayMode.Full);
            }
        }

        public enum DisplayMode
        {
            Full = 0,
            FlagOnly = 1
        }

        protected override int LayoutId => Resource.Layout.view_select_language_control;

        private AppCompatImageView FlagImageView => FindViewById<AppCompatImageView>(Resource.Id.flagImageView);
        
        private TextView TitleTextView => FindViewById<TextView>(Resource.Id.titleTextView);
        
        private View BackgroundView => FindViewById<View>(Resource.Id.backgroundLinearLayout);

        protected override void CreateBindings(Core.Binding.BindingContext.BindingDescriptionSet<SelectLanguageControl,
            ISelectLanguageControlViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.BindClickAndEnability(BackgroundView,
                vm => vm.ShowSelectLanguageDialogCommand);

            bindingSet.BindText(TitleTextView,
                vm => vm.SelectedLanguage);
            
            // The culture name is turned into a drawable id by the converter, and that id is set
            // as the flag image.
            bindingSet.BindImageResourceFromId(FlagImageView,
                vm => vm.SelectedCultureName,
                CultureInfoNameToFlagImageIdConverter.Instance);
        }

        protected override void OnLayoutReady()
        {
            base.OnLayoutReady();

            // Any value outside the two named modes is treated like Full, so the title stays
            // visible.
            TitleTextView.Visibility = _displayMode switch
            {
                DisplayMode.Full => ViewStates.Visible,
                DisplayMode.FlagOnly => ViewStates.Gone,
                _ => ViewStates.Visible
            };
        }
    }
}
