/*
 * Supplies deposit bounds and preset amounts. It picks the larger JPY-specific cap and preset list
 * whenever Asset.IsJPY returns true for the given asset name.
 */
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.CreateAccount
{
  public static class DepositConstants
  {
    public const decimal DepositMin = 0.00000001M;
    public const decimal DepositMax = 1000000;

    /// <summary>
    /// The JPY cap is 100 times the default cap of 1,000,000.
    /// </summary>
    public const decimal DepositMaxJpy = 100000000;

    private static readonly decimal[] _depositsDefault =
    {
      1000,
      3000,
      5000,
      10000,
      25000,
      50000,
      100000,
      500000,
      1000000
    };

    /// <summary>
    /// Same first nine presets as the default list, followed by four larger amounts ending at the
    /// JPY cap.
    /// </summary>
    private static readonly decimal[] _depositsForJpy =
    {
      1000,
      3000,
      5000,
      10000,
      25000,
      50000,
      100000,
      500000,
      1000000,
      5000000,
      10000000,
      50000000,
      100000000
    };

    /// <summary>
    /// The shared static array itself is returned, not a copy.
    /// </summary>
    public static decimal[] GetDefaultDeposits(string forAsset)
    {
      return Asset.IsJPY(forAsset) ? _depositsForJpy : _depositsDefault;
    }

    public static decimal GetDepositMax(string forAsset)
    {
      return Asset.IsJPY(forAsset) ? DepositMaxJpy : DepositMax;
    }
  }
}
