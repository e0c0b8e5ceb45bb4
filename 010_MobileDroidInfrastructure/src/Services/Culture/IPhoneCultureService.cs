namespace Mobile.Droid.Infrastructure.Services.Culture
{
	/// <summary>
	/// Compares the language the user chose with the one the app and its main activity show.
	/// </summary>
	public interface IPhoneCultureService
	{
		bool CheckIfAppHasDifferentLanguageInUIThread(string userSelectedLanguage);

		bool CheckIfMainActivityHasDifferentLanguageDirectionInMainThread(string userSelectedLanguage);
	}
}
