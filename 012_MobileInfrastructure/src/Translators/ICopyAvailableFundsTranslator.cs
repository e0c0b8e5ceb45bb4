/*
 * Maps a ProtoJMAvailableFundsRes server response into the AvailableFundsInfo domain type.
 */
using Core.Protobuf.JavaMirror.Messages;
using Mobile.Domain.Copy.Followers;

namespace Mobile.Infrastructure.Translators
{
    public interface ICopyAvailableFundsTranslator
    {
        AvailableFundsInfo ToDomain(ProtoJMAvailableFundsRes protoResponse);
    }
}
