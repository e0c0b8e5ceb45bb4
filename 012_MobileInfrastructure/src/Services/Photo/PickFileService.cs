/*
 * Lets the user pick an image or document from device storage, limited per platform to the listed
 * types. It returns the file's name and full content as an in-memory IFile, or null when nothing
 * is picked. It must be called on the UI thread.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Threading.Asserts;
using Microsoft.Maui.Devices;
using Mobile.Domain.Services.Files;
using Mobile.ViewModels.Services.Files;
using Microsoft.Maui.Storage;
namespace Mobile.Infrastructure.Services.Photo;
[Export(typeof(IPickFileService))]
public class PickFileService:IPickFileService
{
	/// <summary>
	/// Android filters by MIME type. This list also admits webp and wbmp, which the iOS list lacks.
	/// </summary>
	private static readonly string[] _allowedTypesAndroid=
	{
		"image/jpeg",
		"image/gif",
		"image/png",
		"image/x-ms-bmp",
		"image/vnd.wap.wbmp",
		"image/webp",
		"image/tiff",
		"application/pdf",
		"application/msword",
		"application/vnd.openxmlformats-officedocument.wordprocessingml.document"
	};

	/// <summary>
	/// iOS filters by uniform type identifiers instead of MIME types.
	/// </summary>
	private static readonly string[] _allowedTypesIos=
	{
		"public.tiff",       // TIFF file
		"com.adobe.pdf",     // Portable Document Format (PDF)
		"public.jpeg",       // JPEG image
		"public.png",        // PNG image
		"com.compuserve.gif",        // GIF image
		"com.microsoft.bmp",         // BMP image
		"com.microsoft.word.doc",        // Microsoft Word 97-2004 Document
		"org.openxmlformats.wordprocessingml.document",      // Word document (docx)
	};

	/// <summary>
	/// Only Android and iOS have entries here.
	/// </summary>
	private static readonly FilePickerFileType _fileTypes=new(new Dictionary<DevicePlatform,IEnumerable<string>>
															  {
																  {DevicePlatform.Android,_allowedTypesAndroid},
																  {DevicePlatform.iOS,_allowedTypesIos},
															  });

	public async Task<IFile> PickFileAsync()
	{
		ThreadAssert.IsUI();

		var file = await FilePicker.PickAsync(new PickOptions {FileTypes=_fileTypes});

		// FilePicker.PickAsync yields null when the user cancels.
		if(file==null)
			return null;

		// The inner block closes the picked file's stream before ToArray runs. The memory stream
		// lives until the method returns.
		await using var memoryStream=new MemoryStream();
		{
			await using var result=await file.OpenReadAsync();
			await result.CopyToAsync(memoryStream);
		}

		return new Mobile.Domain.Services.Files.File(file.FileName,memoryStream.ToArray());
	}
}
