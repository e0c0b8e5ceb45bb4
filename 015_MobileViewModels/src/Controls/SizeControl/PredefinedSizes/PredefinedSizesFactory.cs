/*
 * Builds the list of preset size items for one symbol. A strategy supplies the candidate items and
 * the symbol's size constraints, and a validator built from those constraints keeps only
 * candidates whose display value passes. The result is then adjusted so it is never empty and so
 * it reaches the constraint maximum.
 */
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Orders.Volume;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Controls.SizeControl.PredefinedSizes;

public class PredefinedSizesFactory : IPredefinedSizesFactory
{
    private readonly IPredefinedSizeFactoryStrategy _predefinedSizeFactoryStrategy;
    private readonly Func<ISizeConstraints, IPredefinedSizeValidator> _predefinedSizeValidatorFactory;

    public PredefinedSizesFactory(IPredefinedSizeFactoryStrategy predefinedSizeFactoryStrategy,
        Func<ISizeConstraints, IPredefinedSizeValidator> predefinedSizeValidatorFactory)
    {
        _predefinedSizeFactoryStrategy = predefinedSizeFactoryStrategy;
        _predefinedSizeValidatorFactory = predefinedSizeValidatorFactory;
    }

    public IEnumerable<SizeControlItem> Create(ISymbol symbolModel)
    {
        IEnumerable<SizeControlItem> sizeControlItems = _predefinedSizeFactoryStrategy.GetItems(symbolModel);
        ISizeConstraints constraints = _predefinedSizeFactoryStrategy.GetConstraints(symbolModel);

        IPredefinedSizeValidator validator =_predefinedSizeValidatorFactory.Invoke(constraints); 
        
        // Filtering goes by DisplayValue and keeps the strategy's order, so later steps treat the
        // last element as the largest survivor.
        List<SizeControlItem> result = sizeControlItems.Where(value => validator.IsValid(value.DisplayValue)).ToList();

        // If every candidate is rejected, a single item at the constraint minimum is returned, so
        // the control always has at least one preset.
        if (result.IsEmpty())
        {
            return new[] { _predefinedSizeFactoryStrategy.Create(constraints.Min, symbolModel) };
        }

        var max = constraints.Max;
        // Appends an item at Max when the last survivor falls short of it. For example, survivors
        // 1, 5, 10 with Max 25 become 1, 5, 10, 25, while survivors ending at exactly 25 stay as
        // they are.
        if (result.Last().DisplayValue < max)
        {
            result.Add(_predefinedSizeFactoryStrategy.Create(max, symbolModel));
        }

        return result;
    }
}
