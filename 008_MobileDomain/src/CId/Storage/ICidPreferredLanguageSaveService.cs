/*
 * Starts loading the preferred language from the profile when the implementation finds it
 * required.
 */
namespace Mobile.Domain.CId.Storage;

public interface ICidPreferredLanguageSaveService
{
	void StartLoadingLanguageFromProfileIfRequired();
}
