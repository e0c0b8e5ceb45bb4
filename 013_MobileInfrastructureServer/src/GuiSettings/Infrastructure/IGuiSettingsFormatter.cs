/*
 * Serializes GUI settings of a chosen IGuiSettings type to bytes and back again.
 */
using Core.GuiSettings.Model;

namespace Mobile.Infrastructure.Server.GuiSettings.Infrastructure;

public interface IGuiSettingsFormatter<TGuiSettings>
where TGuiSettings : IGuiSettings
{
    byte[] Serialize( TGuiSettings guiSettings );

    TGuiSettings Deserialize( byte[] bytes );
}
