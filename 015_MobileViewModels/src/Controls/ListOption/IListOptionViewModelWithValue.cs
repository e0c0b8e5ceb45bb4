/*
 * A list option that carries a value; the out modifier makes it covariant for reference types.
 */
namespace Mobile.ViewModels.Controls.ListOption;

public interface IListOptionViewModelWithValue<out TValue> : IListOptionViewModel
{
    TValue Value { get; }
}
