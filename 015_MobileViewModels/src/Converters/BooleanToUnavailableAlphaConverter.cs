/*
 * Converts a flag to a view opacity, through one shared instance or the static helper.
 */
using Core.Binding.Converters;

namespace Mobile.ViewModels.Converters
{
	public class BooleanToUnavailableAlphaConverter : ValueConverter<bool, float>
	{
		private BooleanToUnavailableAlphaConverter()
		{
		}

		protected override float TypedConvert(bool value, object parameter)
		{
		    return Convert(value);
		}

	    public static float Convert(bool value)
	    {
	        // True is read as unavailable and dims to 0.5. False keeps full opacity at 1.0.
	        return value ? UnavailableAlpha : AvailableAlpha;
		}

		private const float AvailableAlpha = 1.0f;
		private const float UnavailableAlpha = 0.5f;

		public static readonly BooleanToUnavailableAlphaConverter Instance = new BooleanToUnavailableAlphaConverter ();
	}
}
