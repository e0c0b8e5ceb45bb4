using System;
using System.Buffers.Binary;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Core.AlgoFormat.Compose;
using Core.AlgoFormat.Serialization;

namespace Core.AlgoFormat.Reader;

/// <summary>
/// Reads an algo file from a stream. The layout of a bundle is:
/// "ALGB" | version (1 byte) | flags (1 byte, bit 0 = encrypted) | metadata length (int32, little
/// endian) | metadata (UTF-8 JSON) | content. The content is a zip archive; when encrypted it is a
/// 16-byte IV followed by the archive encrypted with AES-256-CBC (PKCS7), the key being the SHA-256
/// of the UTF-8 key text. A file starting with "MZ" is a legacy bare assembly, one starting with the
/// LZ4 frame magic an Lz4 file. Nothing is read before the first member is used.
/// </summary>
public sealed class BundleReader : IBundleReader
{
    /// <summary>
    /// Key of bundles encrypted for every user, used when no key is given.
    /// </summary>
    public const string DefaultKey = "Core.AlgoFormat.Bundle.DefaultKey.v1";

    public static readonly byte[] Magic = "ALGB"u8.ToArray();
    public const byte CurrentVersion = 1;
    public const byte EncryptedFlag = 1;

    private static readonly byte[] _lz4Magic = { 0x04, 0x22, 0x4D, 0x18 };
    private static readonly byte[] _zipLocalHeader = { 0x50, 0x4B, 0x03, 0x04 };
    private static readonly byte[] _zipEmptyArchive = { 0x50, 0x4B, 0x05, 0x06 };
    private const int HeaderLength = 10;
    private const int IvLength = 16;

    private readonly string _key;
    private readonly LegacyComposeOptions _legacyComposeOptions;
    private readonly Stream _stream;

    private byte[] _data;
    private BundleFormat? _format;
    private Bundle.Bundle _bundle;
    private int _contentOffset;
    private bool _isDisposed;

    public BundleReader(Stream stream, LegacyComposeOptions legacyComposeOptions)
        : this(DefaultKey, stream, legacyComposeOptions)
    {
    }

    public BundleReader(string key, Stream stream, LegacyComposeOptions legacyComposeOptions)
    {
        _key = key;
        _stream = stream ?? throw new ArgumentNullException(nameof(stream));
        _legacyComposeOptions = legacyComposeOptions ?? LegacyComposeOptions.Null;
    }

    public BundleFormat BundleFormat
    {
        get
        {
            EnsureHeaderRead();
            return _format!.Value;
        }
    }

    public Bundle.Bundle Bundle
    {
        get
        {
            EnsureHeaderRead();
            if (_bundle == null)
            {
                throw new NotSupportedException($"{_format} algo files carry no bundle metadata");
            }

            return _bundle;
        }
    }

    public void CopyZipTo(Stream destination)
    {
        EnsureHeaderRead();

        switch (_format!.Value)
        {
            case BundleFormat.Legacy:
            case BundleFormat.Lz4:
            case BundleFormat.Zip:
                destination.Write(_data, _contentOffset, _data.Length - _contentOffset);
                break;
            case BundleFormat.EncryptedZip:
                var content = Decrypt(_data.AsSpan(_contentOffset));
                destination.Write(content, 0, content.Length);
                break;
        }
    }

    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;
        _stream.Dispose();
    }

    private void EnsureHeaderRead()
    {
        ObjectDisposedException.ThrowIf(_isDisposed, this);

        if (_format.HasValue)
        {
            return;
        }

        _data = ReadAll();

        if (StartsWith(_data, Magic))
        {
            ReadBundleHeader();
        }
        else if (_data.Length >= 2 && _data[0] == (byte)'M' && _data[1] == (byte)'Z')
        {
            _format = BundleFormat.Legacy;
            _contentOffset = 0;
        }
        else if (StartsWith(_data, _lz4Magic))
        {
            _format = BundleFormat.Lz4;
            _contentOffset = 0;
        }
        else
        {
            throw new FormatException("The data is not an algo file");
        }
    }

    private void ReadBundleHeader()
    {
        if (_data.Length < HeaderLength)
        {
            throw new FormatException("The algo bundle header is cut short");
        }

        var version = _data[4];
        if (version != CurrentVersion)
        {
            throw new FormatException($"Algo bundle version {version} is not supported");
        }

        var flags = _data[5];
        var metadataLength = BinaryPrimitives.ReadInt32LittleEndian(_data.AsSpan(6, 4));
        if (metadataLength < 0 || metadataLength > _data.Length - HeaderLength)
        {
            throw new FormatException("The algo bundle metadata length is not valid");
        }

        var metadata = _data.AsSpan(HeaderLength, metadataLength).ToArray();
        _bundle = MetaSerializer.Instance.DeserializeFromBytes(metadata);
        if (string.IsNullOrEmpty(_bundle.Name) && _legacyComposeOptions.Name != null)
        {
            _bundle.Name = _legacyComposeOptions.Name;
        }

        _contentOffset = HeaderLength + metadataLength;
        _format = (flags & EncryptedFlag) != 0 ? BundleFormat.EncryptedZip : BundleFormat.Zip;
    }

    private byte[] Decrypt(ReadOnlySpan<byte> encrypted)
    {
        if (string.IsNullOrEmpty(_key))
        {
            throw new CryptographicException("The algo bundle is encrypted and no key is given");
        }

        if (encrypted.Length < IvLength)
        {
            throw new CryptographicException("The encrypted algo content is cut short");
        }

        using var aes = Aes.Create();
        aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(_key));

        var content = aes.DecryptCbc(encrypted[IvLength..], encrypted[..IvLength], PaddingMode.PKCS7);

        // A wrong key can still end in valid padding; the archive signature tells it apart.
        if (!StartsWith(content, _zipLocalHeader) && !StartsWith(content, _zipEmptyArchive))
        {
            throw new CryptographicException("The algo content cannot be decrypted with this key");
        }

        return content;
    }

    private byte[] ReadAll()
    {
        if (_stream is MemoryStream memoryStream && memoryStream.Position == 0)
        {
            return memoryStream.ToArray();
        }

        using var copy = new MemoryStream();
        _stream.CopyTo(copy);
        return copy.ToArray();
    }

    private static bool StartsWith(byte[] data, byte[] prefix)
    {
        return data.Length >= prefix.Length && data.AsSpan(0, prefix.Length).SequenceEqual(prefix);
    }
}
