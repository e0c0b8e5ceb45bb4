/*
 * Declares a disposable crosshair panel controller that is notified when the chart's date-time
 * transformation or its y transformation changes.
 */
using Core.Tools.Application.Instrumentation.Log;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Lines;
using Mobile.Domain.Geometry;
using Mobile.Domain.TestInstrumentation;
using Mobile.ViewModels.Chart.Crosshair;
using Mobile.ViewModels.Chart.Crosshair.Tool;
using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart.Extensions;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using System;

namespace Mobile.ViewModels.Chart.Controllers;

public interface ICrosshairPanelController : IDisposable
{
    /// <summary>
    /// Same signature as IDateTimeTransformationChangedListener's callback, though this interface
    /// does not inherit it.
    /// </summary>
    void OnDateTimeTransformationChanged();
    void OnYTransformationChanged();
}
