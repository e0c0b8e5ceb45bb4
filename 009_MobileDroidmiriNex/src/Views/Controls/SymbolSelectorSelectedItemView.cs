/*
 * Shows the selected symbol in a Material text field and reports taps on it. One one-way binding
 * writes the view model's Title into the edit text. Two more bindings turn the symbol state into
 * the start icon and its tint. Taps on the edit text and taps on the layout's end icon both raise
 * Tapped. The click hooks are added when the layout attaches to a window and removed when it
 * detaches, so each attach period has exactly one subscription.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Core.Binding.BindingContext;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Converters;
using Mobile.Domain.Symbols;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Infrastructure;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Controls.SymbolSelector;
using Google.Android.Material.TextField;

namespace Mobile.Droid.miriNex.Views.Controls
{
	[Register("mirinex.SymbolSelectorSelectedItemView")]
	public sealed class SymbolSelectorSelectedItemView : BindableView<SymbolSelectorSelectedItemView, ISymbolSelectorItemViewModel>,
		View.IOnClickListener
	{
		public SymbolSelectorSelectedItemView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
		{
		}

		protected override InflatePriority InflatePriority => InflatePriority.SuperSecondary;
		protected override int LayoutId => Resource.Layout.SymbolSelectorSelectedItemView;
		/// <summary>
		/// These are looked up on every access and are nullable, which is why the attach and detach
		/// hooks wrap them in NotNull before use.
		/// </summary>
		private TextInputEditText? TextInputEditText => FindViewById<TextInputEditText>(Resource.Id.TextInputEditText);
		private TextInputLayout? TextInputLayout => FindViewById<TextInputLayout>(Resource.Id.TextInputLayout);
		
		public event Action? Tapped;

		/// <summary>
		/// This is the Android listener entry point used for the end icon. The private overload
		/// below handles the edit text's Click event, and both raise the same Tapped event.
		/// </summary>
		public void OnClick(View? b) => Tapped.Raise();
		
		private void OnClick(object? b, EventArgs __) => Tapped.Raise();

		protected override void Localize()
		{
			base.Localize();
			// The hint comes from the broker-specific strings during localization. SetHint writes
			// the same property, so whichever runs last wins.
			TextInputLayout.Hint = CommonInfrastructureServices.BrokerSpecificStringsProvider.Symbol;
		}

		protected override void CreateBindings(BindingDescriptionSet<SymbolSelectorSelectedItemView, ISymbolSelectorItemViewModel> bindingSet)
		{
			base.CreateBindings(bindingSet);

			void OnTextInputEditTextChanged(TextInputEditText v, string value)
			{
				v.Text = value;
			}

			bindingSet.BindOneWay(TextInputEditText,
				OnTextInputEditTextChanged,
				vm => vm.Title);

			void OnTextInputLayoutStartIconChanged(TextInputLayout v, SymbolState value)
			{
				v.SetStartIconDrawable(SymbolStateToImageIdConverter.Convert(value));
			}

			// The icon and its tint are two separate bindings on the same source path, so one
			// state change updates both. The tint colour is resolved against the layout itself.
			bindingSet.BindOneWay(TextInputLayout,
				OnTextInputLayoutStartIconChanged,
				vm => vm.SymbolStatus.Value.SymbolState);
			
			void OnTextInputLayoutStartIconColorChanged(TextInputLayout v, SymbolState value)
			{
				v.SetStartIconTintList(ColorStateList.ValueOf(SymbolStateToImageIdConverter.GetIconColor(value, v)));
			}

			bindingSet.BindOneWay(TextInputLayout,
				OnTextInputLayoutStartIconColorChanged,
				vm => vm.SymbolStatus.Value.SymbolState);
		}
		
		public void SetHint(string text)
		{
			TextInputLayout.Hint = text;
		}

		protected override void OnLayoutAttachedToWindow()
		{
			base.OnLayoutAttachedToWindow();
			// Pairing this += with the -= in the detach hook matters. Attaching twice without
			// detaching would add the handler twice and raise Tapped twice per tap.
			TextInputLayout.NotNull().SetEndIconOnClickListener(this);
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
