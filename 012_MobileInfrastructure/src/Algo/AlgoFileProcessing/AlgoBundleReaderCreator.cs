/*
 * Opens an algo bundle by first trying a reader without a key and, if decryption fails, a reader
 * built with the user's AES key. It reports which attempt succeeded and an MD5 hash of the
 * decrypted content, read without metadata. A FormatException on the first attempt means the data
 * is not an algo file and becomes AlgoFileReaderException. A CryptographicException is logged and
 * triggers the fallback. A missing user key, or failure with it, raises AlgoFileHashSumException.
 * A reader that fails is disposed here, while the reader that is returned belongs to the caller.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Core.AlgoFormat.Reader;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.HashSum;
using Mobile.Domain.Algo;

namespace Mobile.Infrastructure.Algo.AlgoFileProcessing;

[Export(InstanceKind.Singleton, typeof(IAlgoBundleReaderCreator))]
public class AlgoBundleReaderCreator : IAlgoBundleReaderCreator
{
    private readonly ILogger _logger = LoggerFactory.GetClassLogger("AlgoFileReader");
    private readonly IAesKeyProvider _aesKeyProvider;
    private readonly IAlgoBundleReaderWrapper _algoBundleReaderWrapper;
    private readonly IMd5HashSumService _md5HashSumService;


    public AlgoBundleReaderCreator(IAlgoBundleReaderWrapper algoBundleReaderWrapper,
        IAesKeyProvider aesKeyProvider, IMd5HashSumService md5HashSumService)
    {
        _algoBundleReaderWrapper = algoBundleReaderWrapper;
        _aesKeyProvider = aesKeyProvider;
        _md5HashSumService = md5HashSumService;
    }

    public IBundleReader CreateValidBundleReader(byte[] algoFileData, out string hashSum,
        out EncryptedWith encryptedWith)
    {
        // Set only after content has been read, so it tells success apart from a caught
        // CryptographicException.
        bool decrypted = false;
        byte[]? content = null;
        // Assigned before anything can throw. The hashSum out parameter is set only on the two
        // success paths, since every other path throws.
        encryptedWith = EncryptedWith.None;
        IBundleReader bundleReader =
            _algoBundleReaderWrapper.CreateBundleReaderWithoutKey(algoFileData);
        try
        {
            content = _algoBundleReaderWrapper.ReadContentWithoutMetadata(bundleReader);
            decrypted = true;
        }
        catch (FormatException exception)
        {
            // Disposed before throwing, because the caller never receives this reader.
            bundleReader.Dispose();
            throw new AlgoFileReaderException(
                $"File is not algo file, but we are not supposed to try read it here. {exception.Message}");
        }
        catch (CryptographicException exception)
        {
            _logger.Info($"Failed to decrypt algo file with default key. Reason: {exception.Message}");
            // No rethrow here: control falls through to the user-key attempt.
            bundleReader.Dispose();
        }

        if (decrypted)
        {
            encryptedWith = EncryptedWith.DefaultKey;
            hashSum = _md5HashSumService.ComputeHash(content!);
            return bundleReader;
        }

        // The key is checked before a second reader is built, so a missing key fails without
        // touching the data again.
        if (_aesKeyProvider.Key.IsNullOrEmpty())
        {
            _logger.Info("Failed to decrypt algo file with user key. Reason: user key is null or empty");
            throw new AlgoFileHashSumException("Failed to decrypt algo file with user key. Reason: user key is null or empty");
        }
        IBundleReader bundleReaderWithKey = _algoBundleReaderWrapper.CreateBundleReaderWithKey(algoFileData, _aesKeyProvider.Key);
        // Only CryptographicException is caught here, so any other exception from the keyed reader
        // propagates as is.
        try
        {
            content = _algoBundleReaderWrapper.ReadContentWithoutMetadata(bundleReaderWithKey);
            decrypted = true;
        }
        catch (CryptographicException exception)
        {
            _logger.Info($"Failed to decrypt algo file with user key. Reason: {exception.Message}");
            bundleReaderWithKey.Dispose();
        }

        if (decrypted)
        {
            encryptedWith = EncryptedWith.UserKey;
            hashSum = _md5HashSumService.ComputeHash(content!);
            return bundleReaderWithKey;
        }

        // Reached only when both the first and the keyed reads failed to decrypt.
        throw new AlgoFileHashSumException("Failed to decrypt algo file both with default key and user key.");
    }
}
