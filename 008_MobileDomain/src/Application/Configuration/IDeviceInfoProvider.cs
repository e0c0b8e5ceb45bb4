/*
 * Supplies the current AppMode, such as Phone or TabletOrDesktop.
 */
namespace Mobile.Domain.Application.Configuration
{
  public interface IDeviceInfoProvider
  {
    AppMode AppMode { get; }
  }
}
