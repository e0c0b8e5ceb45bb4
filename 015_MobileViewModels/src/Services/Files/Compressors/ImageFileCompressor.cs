using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Chat.Attachments;
using Mobile.Domain.Services.Files;

namespace Mobile.ViewModels.Services.Files.Compressors;

/// <summary>
/// Re-encodes a picture at its own size with a lower quality; a file that is no picture (the image
/// service gives null for it) is kept as it is, under its name.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IFileCompressor))]
public sealed class ImageFileCompressor : IFileCompressor
{
	private static readonly CompressImageOptions _options = new CompressImageOptions(75, 1f);

	private readonly ICompressImageService _compressImageService;

	public ImageFileCompressor(ICompressImageService compressImageService)
	{
		_compressImageService = compressImageService;
	}

	public async Task<IFile> CompressAsync(IFile file)
	{
		var compressed = await _compressImageService.CompressAsync(file.Data, _options);
		return compressed is null ? file : new Mobile.Domain.Services.Files.File(file.Name, compressed);
	}
}
