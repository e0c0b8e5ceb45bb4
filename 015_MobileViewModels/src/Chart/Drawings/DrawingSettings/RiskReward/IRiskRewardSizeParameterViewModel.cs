using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward
{
    /// <summary>
    /// The order size row of a risk/reward drawing, kept between MinValue and MaxValue.
    /// </summary>
    public interface IRiskRewardSizeParameterViewModel : IValueStepSizeParameterViewModel
    {
        decimal MinValue { get; }

        decimal MaxValue { get; }
    }
}
