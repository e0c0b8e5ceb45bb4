/*
 * Ready-status provider for the OAuth URL, with a change event.
 */
using System;
using Mobile.Domain.Application.Ready;

namespace Mobile.ViewModels.CId.WebView;

public interface IOAuthUrlProvider : IReadyStatusProvider, IDisposable
{
    string Url { get; }
    event Action UrlChanged;
}
