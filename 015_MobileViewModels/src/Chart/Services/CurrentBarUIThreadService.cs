/*
 * Tracks which bar index the chart's crosshairs currently point at, registered as one shared
 * instance. Initialize takes the prime and measure crosshairs from the chart context, computes the
 * index, then recomputes it on every Updated event from either. Listeners read Index after Changed
 * fires, and Dispose detaches the handlers.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Chart.Crosshair;
using Mobile.ViewModels.Chart.Context;
using StrongInject;
using System;

namespace Mobile.ViewModels.Chart.Services
{
    public interface ICurrentBarUIThreadService : IDisposable
    {
        int? Index { get; }
        event Action? Changed;

        void Initialize(IChartContext chartContext);
    }

    [Register(typeof(CurrentBarUIThreadService), Scope.SingleInstance, typeof(ICurrentBarUIThreadService))]
    public class CurrentBarUIThreadService : ICurrentBarUIThreadService, IDisposable
    {
        private int? _index;
        private ICrosshairModel? _measureCrosshair;
        private ICrosshairModel? _primeCrosshair;

        public void Initialize(IChartContext chartContext)
        {
            _primeCrosshair = chartContext.CrosshairToolModel.Prime;
            _measureCrosshair = chartContext.CrosshairToolModel.Measure;

            // Computing before subscribing lets Index reflect the crosshairs' state even before
            // either raises Updated.
            Update();

            _primeCrosshair.Updated += Update;
            _measureCrosshair.Updated += Update;
        }

        public int? Index
        {
            get => _index;
            private set
            {
                // Changed fires only when the index actually differs, so repeated updates on the
                // same bar raise nothing.
                if (_index == value)
                    return;

                _index = value;
                Changed.Raise();
            }
        }

        public event Action? Changed;

        private void Update()
        {
            Index = CalculateIndex();
        }

        /// <summary>
        /// The measure crosshair takes priority: if both are active with XIndex 5 and 9, the result
        /// is 5, and with neither active it is null.
        /// </summary>
        private int? CalculateIndex()
        {
            if (_measureCrosshair?.IsActive ?? false)
                return _measureCrosshair.XIndex;

            if (_primeCrosshair?.IsActive ?? false)
                return _primeCrosshair.XIndex;

            return default;
        }

        public void Dispose()
        {
            // Before Initialize both fields are null, so Dispose then does nothing.
            if (_primeCrosshair is not null)
            {
                _primeCrosshair.Updated -= Update;
            }
            if (_measureCrosshair is not null)
            {
                _measureCrosshair.Updated -= Update;
            }
        }
    }
}
