/*
 * Exposes the analytic screen identifier string of the implementing screen or view model.
 */
namespace Mobile.ViewModels.Services.Analytic;

public interface IAnalyticIdProvider
{
	string AnalyticScreenId { get; }
}
