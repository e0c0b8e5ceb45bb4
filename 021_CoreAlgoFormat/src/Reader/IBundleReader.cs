using System;
using System.IO;

namespace Core.AlgoFormat.Reader;

/// <summary>
/// Reads one algo file. BundleFormat throws FormatException when the data is not an algo file;
/// CopyZipTo throws CryptographicException when the content cannot be decrypted with the key.
/// </summary>
public interface IBundleReader : IDisposable
{
    BundleFormat BundleFormat { get; }

    /// <summary>
    /// The metadata; only bundle formats have it (NotSupportedException for Legacy and Lz4).
    /// </summary>
    Bundle.Bundle Bundle { get; }

    /// <summary>
    /// Writes the (decrypted) content of the file to destination: the zip archive of a bundle, or
    /// the file as it is for Legacy and Lz4.
    /// </summary>
    void CopyZipTo(Stream destination);
}
