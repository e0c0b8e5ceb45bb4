/*
 * Declares a filter for indicator metadata: MatchesTheFilter tests one item, SetPattern sets the
 * text pattern, and Changed signals that the filter has changed.
 */
using Mobile.AlgoModel.Filter;
using Mobile.Domain.Repositories.Collections.Filtering;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.AlgoModel.Metadata;
using System;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator
{
    public interface IIndicatorFilter : IRepositoryItemsFilter<IndicatorMetadata>
    {
        bool MatchesTheFilter(IndicatorMetadata metadata);
        event Action Changed;
        void SetPattern(string pattern);
    }
}
