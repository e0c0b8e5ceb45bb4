/*
 * Settings contract giving only a title, and can be disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Settings
{
    public interface ISettingsViewModel : IDisposable
    {
        string Title { get; }
    }
}
