/*
 * Settable current app selection with a parameterless Changed event for observers.
 */
using System;
using Mobile.Domain.Services.App;

namespace Mobile.Domain.Services.Apps
{
    public interface ICurrentAppService
    {
        AppKind SelectedApp { get; set; }

        event Action Changed;
    }
}
