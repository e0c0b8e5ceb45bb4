/*
 * Exposes the active screen's title and a Changed event.
 */
using System;

namespace Mobile.ViewModels.Services;

public interface IActiveScreenTitleProvider
{
    string Title { get; }

    event Action Changed;
}
