/*
 * A Material text layout that caps input length and shows a counter. Setting CharacterLimit to a
 * positive value installs a length filter on the inner EditText and sets the counter maximum; zero
 * or less only stores the value. Attaching re-applies the stored limit, and detaching clears the
 * filters.
 */
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Widget;
using Core.Tools.Extensions;
using Google.Android.Material.TextField;

namespace Mobile.Droid.miriNex.Views.Controls
{
	[Register("mirinex.TextInputLayoutWithCharLimit")]
	public class TextInputLayoutWithCharLimit : TextInputLayout
	{
		private int _characterLimit = 0;

		public TextInputLayoutWithCharLimit(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public int CharacterLimit
		{
			get => _characterLimit;

			set
			{
				_characterLimit = value;

				if (_characterLimit <= 0)
				{
					return;
				}

				var editText = (EditText as TextView);
				// SetFilters replaces every filter on the field, so any other input filter is
				// dropped.
				editText?.SetFilters(new IInputFilter[]
				{
					new InputFilterLengthFilter(_characterLimit)
				});

				CounterMaxLength = _characterLimit;
			}
		}

		protected override void OnAttachedToWindow()
		{
			base.OnAttachedToWindow();
			CounterEnabled = true;
			// Assigning the stored value to itself re-installs the length filter that the detach
			// hook removed.
			CharacterLimit = _characterLimit;
		}

		protected override void OnDetachedFromWindow()
		{
			var editText = (EditText as TextView);
			editText?.SetFilters(System.Array.Empty<IInputFilter>());
			base.OnDetachedFromWindow();
		}
	}
}
