/*
 * Declares synchronous upload of IUploadParameters, returning a string rather than a task.
 */
using Mobile.Connection.Connection;
using Mobile.Infrastructure.Api.UploadingParameters;

namespace Mobile.Infrastructure.Http
{
    public interface IHttpPostRequestService
    {
        string Upload(IUploadParameters uploadParameters);
    }
}
