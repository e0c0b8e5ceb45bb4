using System.Threading.Tasks;
using Mobile.Domain.Services.Files;

namespace Mobile.ViewModels.Services.Files.Compressors;

/// <summary>
/// Shrinks a picked file before it is attached; a file it cannot shrink is given back as it is.
/// </summary>
public interface IFileCompressor
{
	Task<IFile> CompressAsync(IFile file);
}
