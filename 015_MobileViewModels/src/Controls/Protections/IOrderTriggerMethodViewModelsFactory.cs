/*
 * Produces the full array of selectable order trigger options, each wrapping an OrderTriggerMethod
 * value.
 */
using Mobile.Domain.Trading.Protection;
using Mobile.ViewModels.Controls.ListOption;

namespace Mobile.ViewModels.Controls.Protections
{
    public interface IOrderTriggerMethodViewModelsFactory
    {
        IListOptionViewModelWithValue<OrderTriggerMethod>[] CreateAll();
    }
}
