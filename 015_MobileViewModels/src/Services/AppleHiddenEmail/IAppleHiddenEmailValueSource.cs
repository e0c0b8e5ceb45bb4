/*
 * Boolean value source for the Apple hidden email service.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Services.AppleHiddenEmail
{
	public interface IAppleHiddenEmailValueSource : IValueSource<bool>
	{
	}
}
