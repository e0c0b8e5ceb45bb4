using System;
using Core.Binding.Core;
using Core.Tools.Threading.SafeFields;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.CheckBoxTree;

namespace Mobile.ViewModels.Apps.Blotter.Filter.Options;

/// <summary>
/// A check box over one value of the mutable filter: IsChecked reads the value, toggling writes
/// its opposite. The state is read again whenever the filter changes, so select-all and other
/// options editing the same filter show here too.
/// </summary>
public class FilterOption : ViewModel, IFilterOption, ISimpleCheckBoxTreeItemViewModel
{
    private readonly IMutableFilter _filter;
    private readonly Func<bool> _getValue;
    private readonly Action<bool> _setValue;
    private readonly ICalculatedField<bool> _isCheckedField;
    private bool _isFirstInGroup;

    public FilterOption(string title, IMutableFilter filter, Func<bool> getValue, Action<bool> setValue,
        IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        Title = title;
        _filter = filter;
        _getValue = getValue;
        _setValue = setValue;
        _isCheckedField = this.CreateCalculatedField(nameof(IsChecked), _getValue);
        ToggleIsCheckedCommand = mobileRelayCommandFactory.Create(() => _setValue(!_getValue()));
        _filter.Changed += _isCheckedField.Refresh;
    }

    public string Title { get; }

    public bool IsChecked => _isCheckedField.Value;

    public IMobileCommand ToggleIsCheckedCommand { get; }

    public bool IsFirstInGroup
    {
        get => _isFirstInGroup;
        set => SetProperty(ref _isFirstInGroup, value);
    }

    public override void Dispose()
    {
        _filter.Changed -= _isCheckedField.Refresh;
        ToggleIsCheckedCommand.Dispose();
        base.Dispose();
    }
}
