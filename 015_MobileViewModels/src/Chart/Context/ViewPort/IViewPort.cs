/*
 * Declares a chart view port's mutable horizontal state (record counts, the x coordinate, index
 * limits and the rightmost flag) with three change events, each paired with a method that raises
 * it.
 */
using Core.Tools.Extensions;
using System;

namespace Mobile.ViewModels.Chart.Context.ViewPort
{
    public interface IViewPort
    {
        int RecordCount { get; set; }
        int VisibleRecordCount { get; set; }
        ChartXCoordinate XCoordinate { get; set; }
        int MaxVisibleIndex { get; set; }
        int DefaultStartIndex { get; set; }
        int MaxEndXIndexToScrollTo { get; set; }
        bool AtTheRightestPosition { get; set; }
        /// <summary>
        /// The only member that callers of the interface cannot set.
        /// </summary>
        int EndOfAvailableDataIndex { get; }
        event Action? Changed;
        event Action? SizeChanged;
        event Action? MoveToDateFinished;
        void RaiseChanged();
        void RaiseSizeChanged();
        void RaiseMoveToDateFinished();
    }
}
