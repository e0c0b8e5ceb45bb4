
/*
 * Declares one parameterless method, InitializeCurrentAppIfNeeded, that returns nothing.
 */
namespace Mobile.Infrastructure.Application;

public interface ICurrentAppAutomaticInitializationService
{
	void InitializeCurrentAppIfNeeded();
}
