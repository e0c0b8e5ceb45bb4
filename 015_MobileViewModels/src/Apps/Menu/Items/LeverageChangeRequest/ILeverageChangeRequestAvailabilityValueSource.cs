/*
 * Boolean value source for whether a leverage change request is available. It declares no members
 * of its own.
 */
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.ProfileManagement;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.Menu.Items.LeverageChangeRequest
{
    public interface ILeverageChangeRequestAvailabilityValueSource : IValueSource<bool>
    {
    }
}
