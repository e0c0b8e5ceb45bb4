using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.ViewModels.Services.Navigation;

public interface IUIBackStackMainThreadEventSource
{
    /// <summary>
    /// Raised on the main thread after the screens shown by the UI match the back stack again.
    /// </summary>
    event Action AfterUIBackStackChanged;
}
