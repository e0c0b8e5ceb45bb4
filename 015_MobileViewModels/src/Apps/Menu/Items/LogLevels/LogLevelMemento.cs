/*
 * Holds a persisted root record whose only content is whether full logging is enabled. A mapper
 * class map registers that one property by name, with a getter and a setter, so the record can be
 * read and written.
 */
using Mobile.Domain.Instrumentation;
using Core.Mapper;
using Core.Mapper.Configuration;
using Core.Protobuf.Common;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Apps.Menu.Items.LogLevels
{
    public class LogLevelMemento : 
        IRootMemento
    {
        public bool IsFullLogEnabled { get; set; }

    }

    public class LogLevelMementoMap : ClassMap<LogLevelMemento>
    {
        public LogLevelMementoMap()
        {
            Map(
                nameof(LogLevelMemento.IsFullLogEnabled),
                m => m.IsFullLogEnabled,
                (m, value) => m.IsFullLogEnabled = value
            );
        }
    }
}
