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
  Mobile = Phone,
  Trade = TabletOrDesktop,
  Advanced = TabletOrDesktop,
  /// <summary>
  /// No device reports it, so the advanced controls show everywhere.
  /// </summary>
  QuickTrader = 2,
  /// <summary>
  /// A demonstration build; no device reports it, so the instrument picker it enables stays off.
  /// </summary>
  Demo = 3
}
