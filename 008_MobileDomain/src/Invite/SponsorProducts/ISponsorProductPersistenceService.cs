/*
 * Keeps the selected sponsor product as its type, numeric id and uuid, and sets them from a
 * product. It can rebuild the selected product asynchronously with cancellation, and it raises
 * events when the user or the selection changes.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Invite.SponsorProducts;

public interface ISponsorProductPersistenceService
{
    SponsorProductType SelectedProductType { get; }
    long SelectedProductId { get; }
    string SelectedProductUuid { get; }
    void SetSelectedProduct(ISponsorProduct product);
    Task<ISponsorProduct> CreateSelectedSponsorProductAsync(IPublicCancellationToken publicCancellationToken);

    event Action UserChanged;

    event Action<ISponsorProduct> SelectedItemChanged;
}
