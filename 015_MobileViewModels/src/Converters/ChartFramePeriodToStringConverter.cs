/*
 * Turns a chart frame period into its short display name for bindings.
 */
using Core.Binding.Converters;
using Mobile.Domain.ChartFrames;

namespace Mobile.ViewModels.Converters
{
	public sealed class ChartFramePeriodToStringConverter : ValueConverter<ChartFramePeriod, string>
	{
		private ChartFramePeriodToStringConverter()
		{
		}

		protected override string TypedConvert(ChartFramePeriod chartFramePeriod, object parameter)
		{
			if (chartFramePeriod == null)
			{
				return string.Empty;
			}

			// Every lowercase 'h' in the short name is upper-cased. A null period was already
			// turned into an empty string above.
			return chartFramePeriod.ToShortName().Replace('h', 'H');
		}

		public static readonly ChartFramePeriodToStringConverter Instance = new ChartFramePeriodToStringConverter();
	}
}
