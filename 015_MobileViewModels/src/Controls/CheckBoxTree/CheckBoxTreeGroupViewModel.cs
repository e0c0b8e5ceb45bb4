using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Core.Binding.Core;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Controls.CheckBoxTree;

/// <summary>
/// A titled group of simple check box items. IsChecked is true when every item is checked, false
/// when none is, null otherwise; toggling the group, select-all and deselect-all toggle the items
/// whose state differs. The group owns and disposes its items.
/// </summary>
public class CheckBoxTreeGroupViewModel : ViewModel, ICheckBoxTreeGroupViewModel
{
    private readonly IReadOnlyList<ISimpleCheckBoxTreeItemViewModel> _items;
    private readonly ICalculatedField<bool?> _isCheckedField;

    public CheckBoxTreeGroupViewModel(string title, IReadOnlyList<ISimpleCheckBoxTreeItemViewModel> items,
        IUIThreadDispatcher uiThreadDispatcher, IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        Title = title;
        _items = items;
        if (_items.Count > 0)
            _items[0].IsFirstInGroup = true;

        Items = new UIThreadCollection<ICheckBoxTreeItemViewModel>(uiThreadDispatcher, _items);
        _isCheckedField = this.CreateCalculatedField(nameof(IsChecked), CalculateIsChecked);
        ToggleIsCheckedCommand = mobileRelayCommandFactory.Create(() => SetAll(IsChecked != true));
        SelectAllCommand = mobileRelayCommandFactory.Create(() => SetAll(true));
        DeselectAllCommand = mobileRelayCommandFactory.Create(() => SetAll(false));

        foreach (var item in _items)
            item.PropertyChanged += OnItemPropertyChanged;
    }

    public string Title { get; }

    /// <summary>
    /// The items save through their own services; the group has nothing of its own in flight.
    /// </summary>
    public bool IsUpdating => false;

    public UIThreadCollection<ICheckBoxTreeItemViewModel> Items { get; }

    public bool? IsChecked => _isCheckedField.Value;

    public IMobileCommand ToggleIsCheckedCommand { get; }

    public IMobileCommand SelectAllCommand { get; }

    public IMobileCommand DeselectAllCommand { get; }

    private bool? CalculateIsChecked()
    {
        if (_items.All(item => item.IsChecked))
            return true;

        return _items.Any(item => item.IsChecked) ? null : false;
    }

    private void SetAll(bool value)
    {
        foreach (var item in _items.Where(item => item.IsChecked != value).ToArray())
            item.ToggleIsCheckedCommand.Execute();
    }

    private void OnItemPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(ISimpleCheckBoxTreeItemViewModel.IsChecked))
            _isCheckedField.Refresh();
    }

    public override void Dispose()
    {
        foreach (var item in _items)
        {
            item.PropertyChanged -= OnItemPropertyChanged;
            item.Dispose();
        }

        Items.Dispose();
        ToggleIsCheckedCommand.Dispose();
        SelectAllCommand.Dispose();
        DeselectAllCommand.Dispose();
        base.Dispose();
    }
}
