/*
 * Builds a clouds view model for each indicator instance in the repository whose series include
 * both Senkou Span lines, and keeps that list in step with the repository's add and remove events.
 * For each match it makes two line view models through the line factory and hands them, with the
 * instance id, to the clouds factory. CloudsChanged fires once per batch that actually changed the
 * list, so a batch of unrelated indicators raises nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.AlgoModel.Extensions;

namespace Mobile.ViewModels.Chart.Panels.Indicators.Ichimoku
{
    /// <summary>
    /// One clouds view model for each indicator instance of the panel that has both Senkou Span lines, following the
    /// instances that are added and removed.
    /// </summary>
    [Export(InstanceKind.Transient, typeof(ICloudsOfIchimokusViewModel))]
    public sealed class CloudsOfIchimokusViewModel : ICloudsOfIchimokusViewModel
    {
        /// <summary>
        /// Matched exactly against each series' LineType, so a line type spelled any other way
        /// gives no cloud.
        /// </summary>
        private const string SenkouSpanA = "Senkou Span A";
        private const string SenkouSpanB = "Senkou Span B";

        private readonly List<IIchimokuCloudsViewModel> _clouds = new();
        private readonly IIchimokuCloudsViewModelFactory _ichimokuCloudsViewModelFactory;
        private readonly IUIThreadIndicatorInstanceRepository _indicatorInstanceRepository;
        private readonly IIndicatorLineViewModelFactory _indicatorLineViewModelFactory;

        public CloudsOfIchimokusViewModel(IUIThreadIndicatorInstanceRepository indicatorInstanceRepository,
            IIchimokuCloudsViewModelFactory ichimokuCloudsViewModelFactory, IIndicatorLineViewModelFactory indicatorLineViewModelFactory)
        {
            _indicatorInstanceRepository = indicatorInstanceRepository;
            _ichimokuCloudsViewModelFactory = ichimokuCloudsViewModelFactory;
            _indicatorLineViewModelFactory = indicatorLineViewModelFactory;

            // Subscribing before the first pass means instances added later also get clouds; the
            // ones already present are handled just below.
            _indicatorInstanceRepository.Instances.ItemsAdded += OnInstancesAdded;
            _indicatorInstanceRepository.Instances.ItemsRemoved += OnInstancesRemoved;
            AddClouds(_indicatorInstanceRepository.Instances);
        }

        public IReadOnlyList<IIchimokuCloudsViewModel> Clouds => _clouds;

        public event Action CloudsChanged;

        private void OnInstancesAdded(IReadOnlyCollection<IUIThreadIndicatorInstance> instances) => AddClouds(instances);

        private void OnInstancesRemoved(IReadOnlyCollection<IUIThreadIndicatorInstance> instances)
        {
            // Clouds are matched by instance id; removing two instances of which only one has
            // clouds removes one cloud and raises one event.
            var ids = instances.Select(i => i.Settings.InstanceId).ToHashSet();
            var removed = _clouds.Where(c => ids.Contains(c.IndicatorInstanceId)).ToArray();
            if (removed.Length == 0)
            {
                return;
            }

            foreach (var cloud in removed)
            {
                _clouds.Remove(cloud);
                // Each removed cloud is disposed here, after it has left the list.
                cloud.Dispose();
            }

            CloudsChanged.Raise();
        }

        private void AddClouds(IEnumerable<IUIThreadIndicatorInstance> instances)
        {
            var added = false;
            foreach (var instance in instances)
            {
                var spanA = instance.DataSeries.FirstOrDefault(s => s.LineType == SenkouSpanA);
                var spanB = instance.DataSeries.FirstOrDefault(s => s.LineType == SenkouSpanB);
                // An instance missing either span is skipped, so a plain moving average, for
                // example, adds nothing.
                if (spanA == null || spanB == null)
                {
                    continue;
                }

                var metadata = instance.Settings.Metadata;
                var lineA = _indicatorLineViewModelFactory.Create(spanA, instance.Lines.GetLineByLineType(SenkouSpanA, metadata), instance);
                var lineB = _indicatorLineViewModelFactory.Create(spanB, instance.Lines.GetLineByLineType(SenkouSpanB, metadata), instance);
                // The cloud is keyed by the instance id that OnInstancesRemoved later looks up.
                _clouds.Add(_ichimokuCloudsViewModelFactory.Create(instance.Settings.InstanceId, lineA, lineB));
                added = true;
            }

            if (added)
            {
                CloudsChanged.Raise();
            }
        }

        public void Dispose()
        {
            // Unhooked first so no batch arriving during teardown adds clouds to a list about to
            // be cleared; CloudsChanged is not raised here.
            _indicatorInstanceRepository.Instances.ItemsAdded -= OnInstancesAdded;
            _indicatorInstanceRepository.Instances.ItemsRemoved -= OnInstancesRemoved;
            foreach (var cloud in _clouds)
            {
                cloud.Dispose();
            }

            _clouds.Clear();
        }
    }
}
