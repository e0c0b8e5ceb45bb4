/*
 * Disposable sponsor product with its type, ids, names and URL. It exposes an async Share, a
 * CanShare flag and an Invalidated event.
 */
using System;
using System.Threading.Tasks;

namespace Mobile.Domain.Invite.SponsorProducts;

public interface ISponsorProduct : IDisposable
{
    SponsorProductType ProductType { get; }
    long Id { get; }
    string Uuid { get; }
    string ProductName { get; }
    string ProductTypeName { get; }
    string Url { get; }
    bool CanShare { get; }
            
    event Action Invalidated;

    Task Share();
}
