/*
 * Returns the MD5 hash of a byte array as 32 lowercase hex characters. Null input throws
 * ArgumentNullException.
 */
using System.Security.Cryptography;
using Core.Container;

namespace Core.Tools.HashSum;

[Export(typeof(IMd5HashSumService), InstanceKind.Singleton)]
public class Md5HashSumService : IMd5HashSumService
{
    public string ComputeHash(byte[] content)
    {
        ArgumentNullException.ThrowIfNull(content);

        return Convert.ToHexString(MD5.HashData(content)).ToLowerInvariant();
    }
}
