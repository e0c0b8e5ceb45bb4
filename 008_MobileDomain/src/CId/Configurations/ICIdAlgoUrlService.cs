/*
 * Provides algo base, search and per-algorithm URLs synchronously, with readiness reporting.
 */
namespace Mobile.Domain.CId.Configurations;

using Application.Ready;

public interface ICIdAlgoUrlService : IReadyStatusProvider
{
	GetUrlActionResult GetAlgoBaseUrl();

	GetUrlActionResult GetAlgoSearchUrl();

	GetUrlActionResult GetAlgoBaseUrlWithAlgoId(long algorithmId);
}
