namespace Mobile.Domain.Application.Configuration;

public enum AppMode
{
  /// <summary>
  /// Phone is 0, so an unset AppMode reads as Phone.
  /// </summary>
  Phone = 0,
  TabletOrDesktop = 1,
  Tablet = TabletOrDesktop,
  Smartphone = Phone,
  Mobile = Phone
}
