/*
 * Exception carrying only a message, thrown when taking or picking a photo is refused or
 * unsupported.
 */
using System;
namespace Mobile.Infrastructure.Services.Photo;
public class PhotoPluginPermissionException:Exception
{
	public PhotoPluginPermissionException(string message):base(message)
	{
	}
}
