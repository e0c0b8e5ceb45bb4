/*
 * Builds indicator wrappers for one provider instance and tracks each one so that Dispose can
 * release it. Root wrappers are made fresh on every call, while nested ones go through a cache of
 * NestedEntry records keyed by chart source, indicator type and a copy of the parameter values.
 * Both paths meet in Create, which records the wrapper before any initialization runs. After
 * Dispose both lists are empty, so a later request builds new wrappers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mobile.AlgoModel.MarketApi;
using Mobile.AlgoModel.Metadata;
using Mobile.AlgoModel.SymbolsApi.Small;

namespace Mobile.AlgoModel.Indicator
{
    /// <summary>
    /// Creates the wrappers of one algo thread. A nested indicator asked for twice on the same chart
    /// source with the same type and equal parameter values is built once and shared. Dispose
    /// disposes every wrapper made here.
    /// </summary>
    public class SmallIndicatorWrapperProvider : ISmallIndicatorWrapperProvider
    {
        private readonly IAlgoActivator _algoActivator;
        /// <summary>
        /// Cache of nested wrappers, searched in order by GetNested; entries are only ever added,
        /// never replaced, until Dispose clears the list.
        /// </summary>
        private readonly List<NestedEntry> _nested = new List<NestedEntry>();
        /// <summary>
        /// Every wrapper built here, root or nested, in creation order; Dispose walks this list.
        /// </summary>
        private readonly List<ISmallIndicatorWrapper> _wrappers = new List<ISmallIndicatorWrapper>();

        public SmallIndicatorWrapperProvider(IAlgoActivator algoActivator)
        {
            _algoActivator = algoActivator;
        }

        /// <summary>
        /// Never cached, so two calls with equal arguments give two wrappers. The root is returned
        /// without Initialize being called here.
        /// </summary>
        public ISmallIndicatorWrapper CreateRoot(ISmallChartSource smallChartSource, Type clrIndicatorType,
            Dictionary<string, object> parameterValues, AlgoContext algoContext)
        {
            return Create(smallChartSource, clrIndicatorType, parameterValues, algoContext, true);
        }

        public ISmallIndicatorWrapper GetNested(ISmallChartSource smallChartSource, Type clrIndicatorType,
            Dictionary<string, object> parameterValues, AlgoContext algoContext)
        {
            // A linear scan where the first match wins; with no match, a new wrapper is built and
            // cached.
            var existing = _nested.FirstOrDefault(entry => entry.Matches(smallChartSource, clrIndicatorType, parameterValues));
            if (existing != null)
            {
                return existing.Wrapper;
            }

            var wrapper = Create(smallChartSource, clrIndicatorType, parameterValues, algoContext, false);
            // The values are copied so that later changes to the caller's dictionary cannot change
            // this entry's key.
            _nested.Add(new NestedEntry(smallChartSource, clrIndicatorType, new Dictionary<string, object>(parameterValues), wrapper));
            return wrapper;
        }

        public void Dispose()
        {
            foreach (var wrapper in _wrappers)
            {
                wrapper.Dispose();
            }

            _wrappers.Clear();
            _nested.Clear();
        }

        private ISmallIndicatorWrapper Create(ISmallChartSource smallChartSource, Type clrIndicatorType,
            Dictionary<string, object> parameterValues, AlgoContext algoContext, bool isRoot)
        {
            var wrapper = new SmallIndicatorWrapper(smallChartSource, clrIndicatorType, parameterValues, algoContext,
                _algoActivator, isRoot);
            // Added before Initialize, so a wrapper whose Initialize throws is still disposed by
            // Dispose, though it never reaches the nested cache.
            _wrappers.Add(wrapper);

            if (!isRoot)
            {
                wrapper.Initialize();
            }

            return wrapper;
        }

        private sealed class NestedEntry
        {
            private readonly ISmallChartSource _chartSource;
            private readonly Dictionary<string, object> _parameterValues;
            private readonly Type _type;

            public NestedEntry(ISmallChartSource chartSource, Type type, Dictionary<string, object> parameterValues,
                ISmallIndicatorWrapper wrapper)
            {
                _chartSource = chartSource;
                _type = type;
                _parameterValues = parameterValues;
                Wrapper = wrapper;
            }

            public ISmallIndicatorWrapper Wrapper { get; }

            /// <summary>
            /// The chart source must be the same object, not just an equal one, and every key must
            /// hold an Equals-equal value on both sides. Equal counts plus every stored key found
            /// means the key sets are identical. For example, {Periods: 14} matches {Periods: 14},
            /// but a boxed int 14 does not equal a boxed long 14, so {Periods: 14L} builds a second
            /// wrapper.
            /// </summary>
            public bool Matches(ISmallChartSource chartSource, Type type, Dictionary<string, object> parameterValues)
            {
                return ReferenceEquals(_chartSource, chartSource)
                       && _type == type
                       && _parameterValues.Count == parameterValues.Count
                       && _parameterValues.All(pair => parameterValues.TryGetValue(pair.Key, out var value) && Equals(pair.Value, value));
            }
        }
    }
}
