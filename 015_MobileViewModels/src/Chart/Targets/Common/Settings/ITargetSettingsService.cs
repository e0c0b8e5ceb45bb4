/*
 * Declares a read-write flag for showing all supports and resistances, with an Updated event.
 */
using Core.Container;
using Core.Tools.Extensions;
using System;

namespace Mobile.ViewModels.Chart.Targets.Common.Settings
{
    public interface ITargetSettingsService
    {
        event Action? Updated;
        bool DisplayAllSupportResistances { get; set; }
    }
}
