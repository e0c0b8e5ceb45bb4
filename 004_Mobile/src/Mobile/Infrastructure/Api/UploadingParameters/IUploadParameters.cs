/*
 * Pairs a target Url with a sequence of IUploadParameter items, each able to write itself to a
 * stream.
 */
namespace Mobile.Infrastructure.Api.UploadingParameters;

public interface IUploadParameters
{
    Uri Url { get; }
    IEnumerable<IUploadParameter> Parameters { get; }
}
