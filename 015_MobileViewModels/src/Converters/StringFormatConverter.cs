using System.Globalization;
using Core.Binding.Converters;

namespace Mobile.ViewModels.Converters
{
	/// <summary>
	/// Formats the value with the composite format given as the converter parameter ("{0}%",
	/// "{0:HH:mm}"), in the current culture. Without a format the value's own text is used; null
	/// gives an empty string.
	/// </summary>
	public class StringFormatConverter : ValueConverter<object, string>
	{
		public static readonly StringFormatConverter Instance = new StringFormatConverter();

		private StringFormatConverter()
		{
		}

		/// <summary>
		/// The same conversion without a binding: the value formatted with the given format.
		/// </summary>
		public static string ConvertStatic(string format, object value) => Instance.TypedConvert(value, format);

		protected override string TypedConvert(object value, object parameter)
		{
			if (value == null)
			{
				return string.Empty;
			}

			return parameter is string format && !string.IsNullOrEmpty(format)
				? string.Format(CultureInfo.CurrentCulture, format, value)
				: System.Convert.ToString(value, CultureInfo.CurrentCulture);
		}
	}
}
