/*
 * Holds main and additional startup sources, set together from a link and a push event.
 */
using System;

namespace Mobile.ViewModels.Services.Navigation
{
    public interface IStartupSourceProvider
    {
        string? MainSource { get; }
        string? AdditionalSource { get; }
        void SetSource(string? link, string? pushEvent);
    }
}
