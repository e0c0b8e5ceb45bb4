/*
 * Appends the qr=1 query parameter to a URL by delegating to the shared parameter-adding service,
 * which is told not to trim the URL.
 */
using Core.Container;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.Services
{
	[Export(typeof(IQrLinkWrapper))]
	public class QrLinkWrapper : IQrLinkWrapper
	{
		public const string QrParameterKey = "qr";
		public const string QrParameterValue = "1";

		private readonly IAddParametersToUrlServiceIfNeeded _addParametersToUrlServiceIfNeeded;

		public QrLinkWrapper(IAddParametersToUrlServiceIfNeeded addParametersToUrlServiceIfNeeded)
		{
			_addParametersToUrlServiceIfNeeded = addParametersToUrlServiceIfNeeded;
		}

		public string WrapLinkWithQrParameter(string url)
		{
			// The key and value are passed as one tuple, the same shape the share-link service
			// uses for its nickname parameter.
			return _addParametersToUrlServiceIfNeeded.AddParametersWithoutTrimmingUrl(url, (QrParameterKey, QrParameterValue));
		}
	}
}
