/*
 * Holds a chart view port's settable scroll and size state and exposes three events; setting a
 * property raises nothing, so callers invoke the matching Raise method afterwards.
 */
using System;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Chart.Context.ViewPort
{
    public class ViewPort : IViewPort
    {
        public int RecordCount { get; set; }
        public int VisibleRecordCount { get; set; }
        /// <summary>
        /// Starts from a coordinate built from zero values, so it is not null before any
        /// assignment.
        /// </summary>
        public ChartXCoordinate XCoordinate { get; set; } = new ChartXCoordinate(0, 0d);
        public int MaxVisibleIndex { get; set; }
        public int DefaultStartIndex { get; set; }
        public int MaxEndXIndexToScrollTo { get; set; }
        public bool AtTheRightestPosition { get; set; }

        /// <summary>
        /// Computed from RecordCount on each read: 100 records give 100.
        /// </summary>
        public int EndOfAvailableDataIndex => RecordCount;

        public event Action? Changed;
        public event Action? SizeChanged;
        public event Action? MoveToDateFinished;

        public void RaiseChanged()
        {
            Changed.Raise();
        }

        public void RaiseSizeChanged()
        {
            SizeChanged.Raise();
        }

        public void RaiseMoveToDateFinished()
        {
            MoveToDateFinished.Raise();
        }
    }
}
