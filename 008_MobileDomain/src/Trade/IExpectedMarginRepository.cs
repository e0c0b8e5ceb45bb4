using System;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;


namespace Mobile.Domain.Trade;

/// <summary>
/// It gives expected margin for specified symbol and size.
/// It is useful on order creation screen because on this screen client can change volume and send request. Client wants
/// to see what margin will be after processing.
/// We have margin value (returned from server dailyJob update) but we can't use the value because there is no any information
/// about margin algorithm. Implementation of the class is responsible that we will have expected margin.
/// For example, for an established account we will use provided server value, but for new account we will try to get margin from
/// quotes on the client side. If we can't calculate margin with own algorithm, then we will request it from server.
/// This approach allows us to avoid a lot of request on the window when margin can be calculated form server value
/// </summary>
public interface IExpectedMarginRepository : IReadyStatusProvider
{
    /// <summary>
    /// Returns a promise because the value may be computed locally or requested from the server.
    /// Results obtained before ExpectedMarginsChanged fires are outdated, so subscribers should
    /// request again after it.
    /// </summary>
    IPromise<GetExpectedMarginResult> GetExpectedMarginAsync(ISymbol symbol, Size size);

    /// <summary>
    /// Event is raised when an account's state has changed and all cached values are outdated.
    /// </summary>
    event Action ExpectedMarginsChanged;
}
