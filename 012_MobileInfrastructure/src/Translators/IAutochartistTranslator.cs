/*
 * Maps a ProtoCIDAutochartist server message into the IAutochartist domain model.
 */
using Core.Protobuf.CId.Messages;
using Mobile.Domain.Autochartist;

namespace Mobile.Infrastructure.Translators
{
    public interface IAutochartistTranslator
    {
        IAutochartist ToDomain(ProtoCIDAutochartist proto);
    }
}
