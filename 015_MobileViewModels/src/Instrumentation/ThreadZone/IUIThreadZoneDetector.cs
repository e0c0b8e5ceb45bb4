/*
 * Answers, for each Type, whether that type belongs to the UI thread zone.
 */
using System;

namespace Mobile.ViewModels.Instrumentation.ThreadZone
{
    public interface IUIThreadZoneDetector
    {
        bool IsInUIThreadZone(Type type);
    }
}
