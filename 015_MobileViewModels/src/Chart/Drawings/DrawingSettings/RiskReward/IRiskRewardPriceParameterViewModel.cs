using Core.Binding.Core;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward
{
	/// <summary>
	/// A risk/reward price row kept between MinValue and MaxValue; the commands move it one step up
	/// or down.
	/// </summary>
	public interface IRiskRewardPriceParameterViewModel : IValueStepSizeParameterViewModel
	{
		decimal MinValue { get; }

		decimal MaxValue { get; }

		IMobileCommand IncrementCommand { get; }

		IMobileCommand DecrementCommand { get; }
	}
}
