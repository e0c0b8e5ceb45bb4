/*
 * Assigns small numeric ids to proxy id strings and keeps them for the life of the process in a
 * static dictionary guarded by a reader-writer lock. ProtoProxyInfoIdProvider passes calls through
 * to these static methods, so every provider instance shares the same mapping. Ids are held only
 * in memory, so a restart builds a new mapping.
 */
namespace Core.Protobuf.Server.Common;

internal static class
    ProtoProxyInfoIdGenerator
{
    #region Fields

    private static readonly Dictionary<string, long> _proxyIdDictionary;
    /// <summary>
    /// Starts at 0, so the first id handed out is 1.
    /// </summary>
    private static int _lastAllocatedId;
    private static readonly ReaderWriterLockSlim _readerWriterLockSlim;

    #endregion

    #region C-tors

    static ProtoProxyInfoIdGenerator()
    {
        // With NoRecursion, taking the lock again on the same thread throws
        // LockRecursionException.
        _readerWriterLockSlim = new ReaderWriterLockSlim( LockRecursionPolicy.NoRecursion );
        _proxyIdDictionary = new Dictionary<string, long>();
    }

    #endregion

    #region Public functions

    public static long GetIdOrGenerateNew( string proxyId )
    {
        // The write lock covers both the lookup and the insert, so two callers with the same new
        // string cannot both get an id.
        _readerWriterLockSlim.EnterWriteLock();

        try
        {
            if( _proxyIdDictionary.TryGetValue( proxyId, out var allocatedId ) )
            {
                return allocatedId;
            }

            // Past int.MaxValue this throws OverflowException instead of wrapping to a negative
            // id.
            checked
            {
                _lastAllocatedId += 1;
            }
            _proxyIdDictionary.Add( proxyId, _lastAllocatedId );
            return _lastAllocatedId;
        }
        finally
        {
            _readerWriterLockSlim.ExitWriteLock();
        }
    }

    public static long? TryGetId( string proxyId )
    {
        _readerWriterLockSlim.EnterReadLock();

        try
        {
            // Returns null for a string that has never been assigned an id, and allocates nothing.
            return _proxyIdDictionary.TryGetValue( proxyId, out var allocatedId ) ? allocatedId : null;
        }
        finally
        {
            _readerWriterLockSlim.ExitReadLock();
        }
    }

    #endregion
}

public class
    ProtoProxyInfoIdProvider : IProtoProxyInfoIdProvider
{
    public long GetIdOrGenerateNew( string proxyId )
        => ProtoProxyInfoIdGenerator.GetIdOrGenerateNew( proxyId );

    public long? TryGetId( string proxyId )
        => ProtoProxyInfoIdGenerator.TryGetId( proxyId );
}
