/*
 * Adapts a MAUI FileResult to IPhotoFileWrapper, passing its file name and read stream straight
 * through; Dispose releases nothing.
 */
using System.IO;
using System.Threading.Tasks;
using Microsoft.Maui.Storage;
namespace Mobile.Infrastructure.Services.Photo;
public class FileResultWrapper:IPhotoFileWrapper
{
	private readonly FileResult _file;

	public FileResultWrapper(FileResult file)
	{
		_file=file;
	}

	public string Name => _file.FileName;
	
	public Task<Stream> OpenReadAsync() => _file.OpenReadAsync();
	
	public void Dispose()
	{
	}
}
