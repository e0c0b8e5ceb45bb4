/*
 * Renders the chosen account as a read-only Material text field whose text is the item's Title and
 * whose start icon and tint switch between live and demo styles according to Account.IsLive.
 * Clicks on either the end icon or the edit text raise the same Tapped event, which the dropdown
 * uses to open its list. Both click hookups are made when the layout is attached and removed when
 * it is detached, so they are never registered twice. The hint is first set from the
 * broker-specific Symbol string during localization, and SetHint can replace it afterwards.
 */
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Core.Binding.BindingContext;
using Core.Tools.Extensions;
using Google.Android.Material.TextField;
using Mobile.Infrastructure;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector.Items;
using System;
using System.Linq.Expressions;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.Droid.Infrastructure.Views;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying.AccountSelector
{
    [Register("mirinex.CopyAccountTextInputLayoutDropdownSelectedItemView")]
    public sealed class CopyAccountTextInputLayoutDropdownSelectedItemView : BindableView<CopyAccountTextInputLayoutDropdownSelectedItemView, ICopyAccountSelectorItemViewModel>, View.IOnClickListener
    {
        public CopyAccountTextInputLayoutDropdownSelectedItemView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
        {
        }

        protected override InflatePriority InflatePriority => InflatePriority.Highest;

        protected override int LayoutId => Resource.Layout.CopyAccountTextInputLayoutDropdownItemSelected;

        public event Action Tapped;

        /// <summary>
        /// The lookup runs each time the property is read; it returns null until the layout has
        /// been inflated.
        /// </summary>
        private TextInputEditText TextInputEditText => this.FindViewById<TextInputEditText>(Resource.Id.input);

        private TextInputLayout TextInputLayout => this.FindViewById<TextInputLayout>(Resource.Id.textInputLayout);

        /// <summary>
        /// Serves as the end icon's click listener, registered with this view as the listener
        /// object.
        /// </summary>
        public void OnClick(View view)
        {
            Tapped?.Raise();
        }

        /// <summary>
        /// Handles the edit text's Click event, so a tap on the text itself opens the list just
        /// like a tap on the end icon.
        /// </summary>
        private void OnClick(object sender, EventArgs __)
        {
            Tapped?.Raise();
        }

        protected override void Localize()
        {
            base.Localize();
            // This value is replaced whenever SetHint is called later, and it is restored whenever
            // Localize runs again.
            TextInputLayout.Hint = CommonInfrastructureServices.BrokerSpecificStringsProvider.Symbol;
        }

        protected override void CreateBindings(BindingDescriptionSet<CopyAccountTextInputLayoutDropdownSelectedItemView, ICopyAccountSelectorItemViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.BindOneWay(TextInputEditText, (v, value) => v.Text = value, vm => vm.Title);
            // The two IsLive bindings must agree: the icon and its tint both choose live or demo
            // resources from the same flag.
            bindingSet.BindOneWay(TextInputLayout, (v, isLive) => v.SetStartIconDrawable(isLive ? Resource.Drawable.real_big : Resource.Drawable.demo_big), vm => vm.Account.IsLive);
            bindingSet.BindOneWay(TextInputLayout, (v, isLive) => v.SetStartIconTintList(ColorStateList.ValueOf(v.GetMaterialColor(isLive ? Resource.Attribute.ctIconLive : Resource.Attribute.ctIconDemo))), vm => vm.Account.IsLive);
        }

        public void SetHint(string text)
        {
            TextInputLayout.Hint = text;
        }

        protected override void OnLayoutAttachedToWindow()
        {
            base.OnLayoutAttachedToWindow();
            TextInputLayout.NotNull().SetEndIconOnClickListener(this);
            // Subscribing here and unsubscribing in OnLayoutDetachedFromWindow keeps exactly one
            // handler attached per attach cycle.
            TextInputEditText.NotNull().Click += OnClick;
        }

        protected override void OnLayoutDetachedFromWindow()
        {
            base.OnLayoutDetachedFromWindow();
            TextInputLayout.NotNull().SetEndIconOnClickListener(null);
            TextInputEditText.NotNull().Click -= OnClick;
        }
    }
}
