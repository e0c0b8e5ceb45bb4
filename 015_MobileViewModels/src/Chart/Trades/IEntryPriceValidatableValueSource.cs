using System;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades
{
	/// <summary>
	/// The entry price of a trade on the chart while it is dragged: a dirty value is set during the
	/// drag, IsValidValue says whether it may be applied.
	/// </summary>
	public interface IEntryPriceValidatableValueSource : IValueSourcePerDependency<double?>
	{
		void SetDirtyValue(double? dirtyValue);

		bool IsValidValue { get; }

		event Action IsValidValueChanged;
	}
}
