/*
 * Declares one upload parameter that writes its own content into a caller-supplied stream.
 */
namespace Mobile.Infrastructure.Api.UploadingParameters;

public interface IUploadParameter
{
    void Write(Stream stream);
}
