/*
 * Converts between a 0–255 alpha byte and a whole percentage on every read and write, with no
 * stored value. Value always reads the colour from the provider. A ColorsChanged subscription
 * re-raises Value, so the slider follows edits made elsewhere.
 */
using System;
using Mobile.Domain.Chart;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

/// <summary>
/// The opacity of one chart colour parameter of the current theme, as a percentage of the colour's alpha.
/// Setting it keeps the colour and replaces only its alpha.
/// </summary>
public sealed class SliderOpacityChartColorSettingViewModel : ViewModel, ISliderOpacityParameterViewModel
{
    private readonly ChartColorParameter _colorParameter;
    private readonly IConfigurableChartColorProvider _colorProvider;

    public SliderOpacityChartColorSettingViewModel(ChartColorParameter colorParameter, int minValue, int maxValue,
        IChartColorProviderForCurrentThemeProvider chartColorProviderForCurrentThemeProvider)
    {
        _colorParameter = colorParameter;
        _colorProvider = chartColorProviderForCurrentThemeProvider.CurrentThemeColorProvider;
        MinValue = minValue;
        MaxValue = maxValue;
        _colorProvider.ColorsChanged += OnColorsChanged;
    }

    public string Name => MobileStrings.Opacity;

    public int MinValue { get; }

    public int MaxValue { get; }

    public int Value
    {
        // Rounds to a whole percent, so alpha 128 reads as round(50.2) = 50.
        get => (int)Math.Round(_colorProvider.GetColor(_colorParameter).A * 100.0 / 255.0);
        set
        {
            var percent = Math.Clamp(value, MinValue, MaxValue);
            // For example, 50 becomes round(127.5) = 128, since Math.Round rounds halves to even,
            // and 128 reads back as 50; values outside MinValue..MaxValue are clamped first.
            var alpha = (byte)Math.Round(percent * 255.0 / 100.0);
            var color = _colorProvider.GetColor(_colorParameter);
            // Skips the write when the alpha is unchanged, so setting the same percentage twice
            // calls SetColor only once.
            if (color.A == alpha)
            {
                return;
            }

            _colorProvider.SetColor(_colorParameter, color.WithAlpha(alpha));
        }
    }

    private void OnColorsChanged() => RaisePropertyChanged(nameof(Value));

    public override void Dispose()
    {
        _colorProvider.ColorsChanged -= OnColorsChanged;
        base.Dispose();
    }
}
