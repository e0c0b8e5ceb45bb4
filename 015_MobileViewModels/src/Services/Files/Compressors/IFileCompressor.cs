namespace Mobile.ViewModels.Services.Files.Compressors;

/// <summary>
/// Shrinks a picked file before it is attached; one implementation per kind of file.
/// </summary>
public interface IFileCompressor
{
}
