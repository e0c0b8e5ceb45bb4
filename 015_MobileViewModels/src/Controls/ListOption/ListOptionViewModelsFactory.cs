/*
 * A single shared factory builds list option view models, each holding a title getter, a value and
 * a disabled flag.
 */
using Core.Container;

namespace Mobile.ViewModels.Controls.ListOption;

[Export(InstanceKind.Singleton, typeof(IListOptionViewModelsFactory))]
public sealed class ListOptionViewModelsFactory : IListOptionViewModelsFactory
{
    public IListOptionViewModelWithValue<TValue> Create<TValue>(Func<string> titleGetter, TValue value, bool isDisabled = false)
    {
        return new ListOptionViewModel<TValue>(titleGetter, value, isDisabled);
    }
}
