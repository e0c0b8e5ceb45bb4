/*
 * Clicked-button methods with explicit values: All is 0 and BellButton is 1.
 */
namespace Mobile.Domain.Analytic.Events
{
  public enum PaButtonFromOverviewClickedMethod
  {
    All = 0,
    BellButton = 1
  }
}
