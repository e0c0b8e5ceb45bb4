/*
 * Maps an optional min-max range onto a pixel height. The top and bottom offsets default to zero.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using System;

namespace Mobile.ViewModels.Chart.Services;

public interface IYTransformationCalculationService
{
    IYTransformation Calculate(MinMax? minMax, double heightInPixels, double topOffset = 0, double bottomOffset = 0);
}
