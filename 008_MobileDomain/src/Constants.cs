/*
 * Gathers fixed values the mobile app reads by name: order-expiration spacing, precision caps,
 * pips bounds and defaults, text characters, log and file names, and a market-depth timeout.
 */
using System;
using Core.Tools.Extensions;

namespace Mobile.Domain;

public static class Constants
{
    public const string ApplicationName = "cTrader";

    /// <summary>
    /// Both values are minutes, and the spacing of 12 stays above the minimum of 1 declared next.
    /// </summary>
    public const int PendingOrderExpirationTimeDifferenceMinutes = 12;
    public const int PendingOrderExpirationMinTimeDifferenceMinutes = 1;
    public const int ProtectionViewModelPipsValidatorMinValue = 0;

    /// <summary>
    /// Two digits after the decimal point is the default, and 27 is the ceiling on that count.
    /// </summary>
    public const int DefaultMaxDigitsAfterDot = 2;
    public const int MaxDigitsAfterDotConstraint = 27;

    public const int MaxPipsPrecision = 6;

    public const int MaxFavoriteChartFramePeriods = 20;

    public const decimal DefaultPriceCoordinateStepSize = 0.01m;

    private const int MaxProtoMoneyCapacity = 100;

    /// <summary>
    /// The range is symmetric, so negating any value inside it keeps it inside.
    /// </summary>
    public const long MinSupportedNumericValue = -92233720368L;
    public const long MaxSupportedNumericValue = +92233720368L;

    private const int MaxPossibleLotSizeCapacity = 1000000;

    public const decimal MinimumPipsForLanmeTor = 0.1m;
    /// <summary>
    /// This bound is a negative maximum, unlike the positive minimum above and the zero minimum
    /// below.
    /// </summary>
    public const decimal MaximumPipsForStopLoss = -0.1m;
    public const decimal MinimumPipsForMarketRange = 0;

    public const decimal LanmeTorDefaultPips = 15;
    public const decimal DefaultSlippageInPips = 5;

    public const int OffsetForDefaultValuePips = 10;

    public const int TradingAccountMaximumAccountNameLength = 200;

    /// <summary>
    /// The escapes keep invisible characters visible in source: U+00A0 is a no-break space and
    /// U+200B a zero-width space.
    /// </summary>
    public const string NonBreakingSpace = "\u00a0";
    public const string ZeroWidthSpace = "\u200B";
    public const string Dash = "-";
    public const string NDash = "–";
    public const string MDash = "—";
    public const string Tilda = "~";
    public const string Ellipsis = "...";

    public const int MaxBytesOfMessageToLog = 200;
    public const string LastAutoLogoutLogsFileName = "last_logout.log";

    public const string Re = "Re";
    public const string Ra = "Ra";
    public const string H = "H";

    public const string EulaUrlForCopy = "https://www.vendor.example/eula.mobile";
    public const string AppleReviewAccount = "apple+review+test@vendor.example";

    #region Invitation

    public const string InvitedTradersFileName = "invited_traders";
    public const int InviteRequestsConnectionWaitingTimeoutInSeconds = 4;

    #endregion

    #region Open profile

    public const string OpenProfileDevUrl = "https://profile.dev.vendor.example";
    public const string OpenProfileProdUrl = "https://profile.vendor.example";

    #endregion

    /// <summary>
    /// A TimeSpan cannot be a const, so this is a static field built once from the Seconds
    /// extension, giving ten seconds.
    /// </summary>
    public static TimeSpan RefreshMarketDepthTimeout = 10.Seconds();
}
