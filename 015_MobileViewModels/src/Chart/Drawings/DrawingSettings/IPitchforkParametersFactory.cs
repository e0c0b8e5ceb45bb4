/*
 * Contract for building the settings rows of a pitchfork; unlike the beam and line factories, it
 * yields IParameterViewModel rows without a name.
 */
using Core.Container;
using Mobile.LocalizedStrings;
using System.Collections.Generic;
using Mobile.Domain.Drawings.Pitchfork;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    public interface IPitchforkParametersFactory
    {
        IEnumerable<IParameterViewModel> CreateParameters(IMainThreadPitchfork mainThreadPitchfork);
    }
}
