/*
 * Contract for building the named settings rows of a horizontal line, taking the drawing itself
 * rather than a main-thread wrapper.
 */
using Core.Container;
using Mobile.LocalizedStrings;
using System.Collections.Generic;
using Mobile.Domain.Drawings.HorizontalLine;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    public interface IHorizontalLineParametersFactory
    {
        IEnumerable<INamedParameterViewModel> CreateParameters(IHorizontalLine drawing);
    }
}
