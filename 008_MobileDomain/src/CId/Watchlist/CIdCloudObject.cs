/*
 * Base types for objects stored in the CId cloud: a version number, with a key added on top of it.
 */
using Core.Tools.Extensions;

namespace Mobile.Domain.CId.Watchlist;

public class CIdCloudObjectVersion
{
    public CIdCloudObjectVersion(long version)
    {
        Version = version;
    }

    /// <summary>
    /// Leaves Version at 0 until a subclass calls SetVersion.
    /// </summary>
    protected CIdCloudObjectVersion()
    {
    }

    public long Version { get; private set; }

    protected void SetVersion(long version)
    {
        Version = version;
    }
}

public class CIdCloudObject : CIdCloudObjectVersion
{
    protected CIdCloudObject(string key)
    {
        Key = key;
    }

    public CIdCloudObject(string key, long version)
        : base(version)
    {
        Key = key;
    }

    public string Key { get; }
}
