namespace Core.AlgoFormat;

/// <summary>
/// How an algo file is laid out. Legacy files are a bare .NET assembly, Lz4 files an LZ4 frame;
/// neither carries bundle metadata. Zip is the bundle format: metadata followed by a zip archive,
/// which may be encrypted.
/// </summary>
public enum BundleFormat
{
    Legacy,
    Lz4,
    Zip,
    EncryptedZip,
}
