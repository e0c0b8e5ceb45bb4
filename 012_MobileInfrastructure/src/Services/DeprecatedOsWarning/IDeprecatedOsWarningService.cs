
/*
 * A service contract for the deprecated OS warning; it declares no members.
 */
namespace Mobile.Infrastructure.Services.DeprecatedOsWarning;

public interface IDeprecatedOsWarningService
{
}
