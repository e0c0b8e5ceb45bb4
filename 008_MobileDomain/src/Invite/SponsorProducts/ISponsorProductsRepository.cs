/*
 * Disposable repository of sponsor products that signals when the available items change.
 */
using System;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Invite.SponsorProducts;

public interface ISponsorProductsRepository : IDisposable
{
    IRepositoryItems<ISponsorProduct> Products { get; }
            
    event Action AvailableItemsChanged;
}
