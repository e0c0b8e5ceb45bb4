/*
 * Server result that also carries an untyped response object.
 */
namespace Mobile.Domain.Connection.Promises;

public class PromiseResultWithResponse : ServerResult, IResultWithResponse
{
    public PromiseResultWithResponse(bool succeed, object response, Error error)
        : base(succeed, error)
    {
        Response = response;
    }

    /// <summary>
    /// Same as the first constructor, with the response and success arguments in the other order.
    /// </summary>
    public PromiseResultWithResponse(object objectResponse, bool resultState, Error error)
        : this(resultState, objectResponse, error)
    {
    }

    public object Response { get; }
}
