using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.ViewModels.Services.Navigation;

public interface IUIBackStackMainThreadEventSource
{
}
