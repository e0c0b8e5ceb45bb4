using Mobile.AlgoModel.Filter;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Repositories.Collections.Filtering;
using Core.Container;
using Core.Tools.Extensions;
using System;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator
{
    /// <summary>
    /// Filter for indicator. The filter is set up according to a given pattern and can leave in the collection only
    /// the indicators that satisfy this pattern.
    /// </summary>
    [Export(InstanceKind.InstancePerRequest, typeof(IIndicatorFilter))]
    public class IndicatorFilter : IIndicatorFilter, IRepositoryItemsFilter<IndicatorMetadata>
    {
        /// <summary>
        /// Used for both names; the short name is checked only when the full name fails.
        /// </summary>
        private readonly IAlgoNameFilter _algoNameFilter;
        /// <summary>
        /// Creates a filter for indicators that uses the given name matcher.
        /// </summary>
        public IndicatorFilter(IAlgoNameFilter algoNameFilter)
        {
            _algoNameFilter = algoNameFilter;
        }

        /// <summary>
        /// Stays null until SetPattern is first called and is handed to the matcher unchanged.
        /// </summary>
        private string _pattern;

        /// <summary>
        /// Returns true if the pattern matches the name or short name of the given algorithm.
        /// </summary>
        public bool MatchesTheFilter(IndicatorMetadata metadata)
            => _algoNameFilter.Matches(_pattern, metadata.Name)
            || _algoNameFilter.Matches(_pattern, metadata.ShortName);

        /// <summary>
        /// Event is fired when the filter is updated.
        /// </summary>
        public event Action Changed;

        /// <summary>
        /// Set pattern and call <see cref="Changed"/>.
        /// </summary>
        public void SetPattern(string pattern)
        {
            // Stored before Changed is raised, so listeners that re-run MatchesTheFilter see the
            // new pattern.
            _pattern = pattern;
            // Raised on every call, even when the pattern equals the previous one.
            Changed.Raise();
        }
    }
}
