/*
 * Produces the list of selectable order trigger methods, each pairing an OrderTriggerMethod value
 * with a localized label.
 */
using Core.Container;
using Mobile.Domain.Trading.Protection;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Controls.ListOption;

namespace Mobile.ViewModels.Controls.Protections;

[Export(InstanceKind.Single, typeof(IOrderTriggerMethodViewModelsFactory))]
public class OrderTriggerMethodViewModelsFactory : IOrderTriggerMethodViewModelsFactory
{
    private readonly IListOptionViewModelsFactory _listOptionViewModelsFactory;

    public OrderTriggerMethodViewModelsFactory(IListOptionViewModelsFactory listOptionViewModelsFactory)
    {
        _listOptionViewModelsFactory = listOptionViewModelsFactory;
    }

    public IListOptionViewModelWithValue<OrderTriggerMethod>[] CreateAll()
    {
        // Returns a new array of four options on every call, in the fixed order Side, Opposite,
        // DoubleSide, DoubleOpposite. The labels are passed as lambdas rather than strings, which
        // leaves the timing of reading the text to the option view model.
        return new IListOptionViewModelWithValue<OrderTriggerMethod>[]
               {
                   _listOptionViewModelsFactory.Create(() => MobileStrings.TradeTriggerSide, OrderTriggerMethod.Side), _listOptionViewModelsFactory.Create(() => MobileStrings.OrderTriggerMethod_Opposite,
                                                                                                                     OrderTriggerMethod.Opposite),
                   _listOptionViewModelsFactory.Create(() => MobileStrings.OrderTriggerMethod_DoubleTrade,
                                                       OrderTriggerMethod.DoubleSide), _listOptionViewModelsFactory.Create(() => MobileStrings.OrderTriggerMethod_DoubleOpposite,
                                                                                                                           OrderTriggerMethod.DoubleOpposite)
               };
    }
}
