/*
 * Tests whether any bit of a flag is set in the options; a zero flag always gives false.
 */
using Core.Protobuf.Common;

namespace Mobile.Connection.Extensions;

public static class ListPropertyOptionsExtensions
{
    public static bool HasBitFlag(this ListPropertyOptions options, ListPropertyOptions flag)
    {
        return (options & flag) != 0;
    }
}
