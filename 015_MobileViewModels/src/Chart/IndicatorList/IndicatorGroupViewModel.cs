using Core.Binding.Core;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.IndicatorList;

/// <summary>
/// The header of an indicator panel below the price chart in the indicator list, named after its indicators; removing
/// it removes the panel with them.
/// </summary>
public sealed class IndicatorGroupViewModel : ViewModel, IIndicatorGroupViewModel
{
    public IndicatorGroupViewModel(IMainThreadIndicatorGroup group, IMainThreadIndicatorService indicatorService,
        IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        Name = string.Join(", ", group.Indicators.Select(i => i.Metadata.ShortName ?? i.Metadata.Name));
        RemoveCommand = mobileRelayCommandFactory.Create(() => indicatorService.RemoveGroup(group.Id));
    }

    public string Name { get; }

    public IMobileCommand RemoveCommand { get; }

    public override void Dispose()
    {
        RemoveCommand.Dispose();
        base.Dispose();
    }
}
