/*
 * Integer application error codes held as compile-time constants: one for the GUI settings
 * download and six for blotter failures, with values 1, 3, 5 and 7 through 10.
 */
namespace Mobile.Domain.Application
{
  public static class ApplicationErrorCodes
  {
    public const int CanNotDownloadGuiSettings = 1;
    public const int BlotterConnectionIsNotPossible = 3;
    public const int NoConnectionToBlotter = 5;
    public const int BlotterClientNotAuthenticated = 7;
    public const int BlotterOperationNotAllowed = 8;
    public const int BlotterFilterNotFound = 9;
    public const int BlotterIncorrectParameter = 10;
  }
}
