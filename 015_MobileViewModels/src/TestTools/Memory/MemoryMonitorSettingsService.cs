/*
 * Holds one on/off flag for memory monitoring and notifies subscribers through Changed whenever
 * the flag's value actually changes.
 */
using Core.Container;
using Core.Tools.Extensions;
using System;

namespace Mobile.ViewModels.TestTools.Memory {
    [Export(InstanceKind.Singleton, typeof(IMemoryMonitorSettingsService))]
    public class MemoryMonitorSettingsService : IMemoryMonitorSettingsService {
        public event Action? Changed;
        bool _isEnabled;
        
        public bool IsEnabled {
            get => _isEnabled;
            set {
                // Setting the current value again returns here, so Changed fires only on a real
                // transition.
                if (_isEnabled == value) return;
                _isEnabled = value;
                Changed.Raise();
            }
        }
    }
}
