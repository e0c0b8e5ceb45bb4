/*
 * Wire enum naming kinds of stored file, numbered 1 to 3 with no zero member.
 */
using ProtoBuf;

namespace Core.Protobuf.DataStore
{
    [ProtoContract()]
    public enum ProtoDSFileType
    {
        BACKTESTING_REPORT_FULL = 1,
        BACKTESTING_REPORT_SHORT = 2,
        CHART_PICTURE = 3,
    }
}
