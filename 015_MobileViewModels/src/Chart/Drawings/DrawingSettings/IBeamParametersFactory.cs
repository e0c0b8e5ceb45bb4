/*
 * Contract for building the named settings rows of a beam drawing from its main-thread model.
 */
using Core.Container;
using Mobile.LocalizedStrings;
using Mobile.Domain.Drawings.Beam;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    public interface IBeamParametersFactory
    {
        IEnumerable<INamedParameterViewModel> CreateParameters(IMainThreadBeam mainThreadBeam);
    }
}
