/*
 * Converts the stored blotter filter into an editable copy, and the copy into a partial update
 * request.
 */
using Core.Container;
using Mobile.Domain.Blotter.Filter;
using Mobile.Domain.Blotter.Filter.Update;

namespace Mobile.ViewModels.Apps.Blotter.Filter;

public interface IMutableFilterFactory
{
    IMutableFilter ToMutable(IBlotterFilter domainFilter);
    IPartialUpdateFilterRequest ToUpdateRequest(IMutableFilter mutableFilter);
}
