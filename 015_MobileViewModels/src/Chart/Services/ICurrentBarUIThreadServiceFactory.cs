/*
 * Parameterless factory for a current-bar UI-thread service.
 */
using Core.Container;
namespace Mobile.ViewModels.Chart.Services;

public interface ICurrentBarUIThreadServiceFactory
{
    ICurrentBarUIThreadService Create();
}
