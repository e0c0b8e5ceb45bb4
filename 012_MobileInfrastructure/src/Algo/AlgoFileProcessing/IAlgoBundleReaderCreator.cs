/*
 * Creates a bundle reader for algo file bytes and returns the file's hash sum and encryption kind
 * through out parameters.
 */
using Core.AlgoFormat.Reader;
using Mobile.Domain.Algo;
using System.Security.Cryptography;

namespace Mobile.Infrastructure.Algo.AlgoFileProcessing;

public interface IAlgoBundleReaderCreator
{
    IBundleReader CreateValidBundleReader(byte[] algoFileData, out string hashSum, out EncryptedWith encryptedWith);
}
