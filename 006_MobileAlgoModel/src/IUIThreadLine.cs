/*
 * Describes a line with a type, line parameters and an Updated notification.
 */
using System;
using Mobile.AlgoModel.Indicators;
using Mobile.Domain.Chart;

namespace Mobile.AlgoModel
{
    public interface IUIThreadLine : ILineTypeHolder
    {
        LineParameters LineParameters { get; }

        event Action Updated;
    }
}
