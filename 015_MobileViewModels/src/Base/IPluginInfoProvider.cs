/*
 * Titled plugin info with a long id and raw icon bytes.
 */
using System.ComponentModel;

namespace Mobile.ViewModels.Base;

public interface IPluginInfoProvider : ITitleProvider, INotifyPropertyChanged
{
    long Id { get; }
    byte[] IconBytes { get; }
}
