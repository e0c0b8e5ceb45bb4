/*
 * Declares picking one file, returned asynchronously as an IFile.
 */
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using Mobile.Domain.Services.Files;

namespace Mobile.Infrastructure.Services.Photo;

public interface IPickFileService
{
	Task<IFile> PickFileAsync();
}
