namespace Core.Tools.HashSum;

public interface IMd5HashSumService
{
    /// <summary>
    /// The MD5 digest of the bytes as 32 lowercase hex digits, e.g. "d41d8cd98f00b204e9800998ecf8427e"
    /// for no bytes.
    /// </summary>
    string ComputeHash(byte[] content);
}
