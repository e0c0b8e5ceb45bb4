/*
 * Creates Google token receivers through a parameterless Create.
 */
namespace Mobile.Droid.Infrastructure.ThirdPartyAuthentication.Google
{
	public interface IGoogleTokenReceiverFactory
	{
		IGoogleTokenReceiver Create();
	}
}
