/*
 * Requests storage read and write permissions asynchronously. An exception handler returns a bool
 * telling whether it handled the error.
 */
using System;
using System.Threading.Tasks;

namespace Mobile.Domain.Services
{
	public interface IAppPermissionsService
	{
		Task<bool> RequestStorageWriteAsync();
		Task<bool> RequestStorageReadAsync();

		Task<bool> TryHandleExceptionAndShowDialogIfNeeded(Exception e);
	}
}
