/*
 * Represents one selectable ROI period entry whose selection lives in a shared IContext, not in
 * the entry itself. Select writes this period into the context, and every entry subscribed to
 * ValueChanged recomputes IsSelected, so all entries sharing that context update together.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Copy.Roi;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Core.Binding.Core;
using Core.Tools.Threading.SafeFields;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

public class RoiPeriodViewModel : ViewModel, IRoiPeriodViewModel
{
    private readonly ICalculatedField<bool> _isSelectedField;
    private readonly IContext<StrategyRoiPeriod> _selectedRoiPeriodContext;

    public RoiPeriodViewModel(StrategyRoiPeriod period,
        IContext<StrategyRoiPeriod> selectedRoiPeriodContext,
        IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _selectedRoiPeriodContext = selectedRoiPeriodContext;
        Period = period;
        SelectCommand = mobileRelayCommandFactory.Create(Select);
        // IsSelected is a calculated field; it is recomputed only through Refresh, which the
        // context's ValueChanged handler triggers.
        _isSelectedField = CalculatedFields.CreateCalculatedField(this, nameof(IsSelected), CalculateIsSelected);
        _selectedRoiPeriodContext.ValueChanged += OnSelectedPeriodContextValueChanged;
    }

    public StrategyRoiPeriod Period { get; }

    public string Title => Period.ToShortDisplayName();

    public IMobileCommand SelectCommand { get; }

    public bool IsSelected => _isSelectedField.Value;

    private void OnSelectedPeriodContextValueChanged()
    {
        _isSelectedField.Refresh();
    }

    private bool CalculateIsSelected()
    {
        return Period == _selectedRoiPeriodContext.Value;
    }

    private void Select()
    {
        _selectedRoiPeriodContext.Value = Period;
    }

    public override void Dispose()
    {
        // Unsubscribing is needed because the shared context's event holds a delegate to this
        // instance and would otherwise keep refreshing it.
        _selectedRoiPeriodContext.ValueChanged -= OnSelectedPeriodContextValueChanged;
        SelectCommand.Dispose();

        base.Dispose();
    }
}
