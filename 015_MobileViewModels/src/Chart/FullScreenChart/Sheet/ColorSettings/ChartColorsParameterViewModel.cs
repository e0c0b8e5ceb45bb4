/*
 * Represents one tappable row in a color tab. It pairs a chart color parameter with the
 * color-and-opacity editor that the injected factory builds for it. The tap command raises Tapped
 * with this row so that the owning tab can move its selection. IsSelected is set from outside the
 * row. Dispose releases the command and the editor.
 */
using System;
using Core.Binding.Core;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

public sealed class ChartColorsParameterViewModel : ViewModel, IChartColorsParameterViewModel
{
    private bool _isSelected;

    public ChartColorsParameterViewModel(ChartColorParameter parameter,
        IColorAndOpacityRowParameterViewModelFactory colorAndOpacityRowParameterViewModelFactory,
        IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        ChartColorParameter = parameter;
        ColorAndOpacityRowParameterViewModel = colorAndOpacityRowParameterViewModelFactory.Create(parameter);
        TapCommand = mobileRelayCommandFactory.Create(OnTapPerformed);
    }

    public ChartColorParameter ChartColorParameter { get; }
    public IColorAndOpacityRowParameterViewModel ColorAndOpacityRowParameterViewModel { get; }
    public string Title => ChartColorParameter.GetTitle();
    public IMobileCommand TapCommand { get; }

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }

    public event Action<IChartColorsParameterViewModel>? Tapped;

    private void OnTapPerformed()
    {
        // Tapped is invoked with a null check, so a tap with no subscriber does nothing.
        Tapped?.Invoke(this);
    }

    public override void Dispose()
    {
        TapCommand.Dispose();
        ColorAndOpacityRowParameterViewModel.Dispose();
        base.Dispose();
    }
}
