/*
 * Creates a valued list option from a title getter, a value, and a disabled flag that defaults to
 * false.
 */
namespace Mobile.ViewModels.Controls.ListOption;

public interface IListOptionViewModelsFactory
{
    IListOptionViewModelWithValue<TValue> Create<TValue>(
        Func<string> titleGetter,
        TValue value,
        bool isDisabled = false);
}
