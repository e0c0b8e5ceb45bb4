/*
 * Declares a single callback for a date-time transformation change.
 */
using System;

namespace Mobile.ViewModels.Chart.Controllers;

public interface IDateTimeTransformationChangedListener
{
    void OnDateTimeTransformationChanged();
}
