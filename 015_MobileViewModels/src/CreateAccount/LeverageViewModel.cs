/*
 * Wraps a fixed leverage number and shows it as a ratio, e.g. 100 displays as "1:100".
 */
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.CreateAccount
{
  public class LeverageViewModel : ViewModel
  {
    public LeverageViewModel(long leverage)
    {
      Value = leverage;
    }

    public long Value { get; }

    public override string ToString()
    {
      return $"1:{Value}";
    }
  }
}
