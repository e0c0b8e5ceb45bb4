/*
 * Computes a TimeDistance between two date-times, from frm to to.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.ViewModels.ValueSources.Orders;

public interface ITimeDistanceCalculator
{
    TimeDistance Calculate(DateTime frm, DateTime to);
}
