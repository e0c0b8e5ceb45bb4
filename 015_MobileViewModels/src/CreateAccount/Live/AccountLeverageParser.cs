/*
 * Reads the number after the colon in a string like "1:500", giving 500. It returns null for null
 * or empty input, for anything other than exactly one colon, or when the right side is not an int.
 * The left side is never checked.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.CreateAccount.Live
{
  [Export(InstanceKind.MultipleInstances, typeof(IAccountLeverageParser))]
  public class AccountLeverageParser : IAccountLeverageParser
  {
    public int? TryParse(string accountLeverage)
    {
      if (accountLeverage.IsNullOrEmpty())
        return null;

      var parts = accountLeverage.Split(':').ToArray();

      if (parts.Length != 2 ||
          !int.TryParse(parts[1], out var leverage))
        return null;

      return leverage;
    }
  }
}
