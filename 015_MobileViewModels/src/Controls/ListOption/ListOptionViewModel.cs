using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Controls.ListOption;

/// <summary>
/// A list option holding a value; the title is read from its getter each time, so it follows the language.
/// </summary>
public sealed class ListOptionViewModel<TValue> : ViewModel, IListOptionViewModelWithValue<TValue>
{
    private readonly Func<string> _titleGetter;

    public ListOptionViewModel(Func<string> titleGetter, TValue value, bool isDisabled)
    {
        _titleGetter = titleGetter;
        Value = value;
        IsDisabled = isDisabled;
    }

    public string Title => _titleGetter();

    public bool IsDisabled { get; }

    public TValue Value { get; }
}
