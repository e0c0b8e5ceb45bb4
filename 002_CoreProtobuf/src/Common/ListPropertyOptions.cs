using System;

namespace Core.Protobuf.Common
{
    /// <summary>
    /// How a list field is written into a log. None and Default shorten long lists to their first
    /// and last items; ShowAll (LogAll) writes every item.
    /// </summary>
    [Flags]
    public enum ListPropertyOptions
    {
        None = 0,
        Default = None,
        ShowAll = 1,
        LogAll = ShowAll,
        ShowOnlyIfDevelopmentEnabled = 2,
        OnlyIfTestToolsEnabled = ShowOnlyIfDevelopmentEnabled,
    }
}
