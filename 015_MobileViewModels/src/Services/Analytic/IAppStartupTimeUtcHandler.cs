/*
 * Updates the stored startup UTC time, but only when the implementation decides it is needed.
 */
namespace Mobile.ViewModels.Services.Analytic;

public interface IAppStartupTimeUtcHandler
{
    void UpdateStartupUtcTimeIfNeeded();
}
