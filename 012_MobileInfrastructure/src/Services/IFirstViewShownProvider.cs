/*
 * An IsShown flag with a change event; the provider is disposable.
 */
using System;

namespace Mobile.Infrastructure.Services
{
    public interface IFirstViewShownProvider : IDisposable
    {
        bool IsShown { get; }
        event Action IsShownChanged;
    }
}
