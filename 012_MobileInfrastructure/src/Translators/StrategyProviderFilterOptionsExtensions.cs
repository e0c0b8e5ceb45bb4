/*
 * Turns each strategy search filter choice into what the server request carries: a long range for
 * ROI and funds, an int range for followers, and a least age as a TimeSpan. Every choice maps to a
 * fixed lower bound, with the type's maximum as the upper bound. In the age map, months are
 * counted as 30, 91 and 182 days and a year as 365.
 */
using System;
using Core.Protobuf.JavaMirror.Messages;
using Mobile.Domain.Copy.StrategyProviders.Filter.Options;

namespace Mobile.Infrastructure.Translators
{
    /// <summary>
    /// The strategy search filter's options as the ranges the server searches by: ROI in hundredths
    /// of a percent (500 is 5%), funds in cents, followers as a count; each range is open upwards.
    /// </summary>
    public static class StrategyProviderFilterOptionsExtensions
    {
        /// <summary>
        /// Null for Any, so no ROI limit is sent.
        /// </summary>
        public static ProtoLongRange ToProtoLongRange(this StrategyRoi self)
        {
            // Nullable so Any can be told apart from MoreThanZeroPercent, which still sends a
            // lower bound of 0.
            long? from = self switch
            {
                StrategyRoi.Any => null,
                StrategyRoi.MoreThanZeroPercent => 0,
                StrategyRoi.MoreThanFivePercents => 500,
                StrategyRoi.MoreThanTenPercents => 1000,
                StrategyRoi.MoreThanFifteenPercents => 1500,
                StrategyRoi.MoreThanTwentyFiveFivePercents => 2500,
                StrategyRoi.MoreThanFiftyPercents => 5000,
                _ => throw new ArgumentOutOfRangeException(nameof(self), self, null)
            };

            // Example: MoreThanTenPercents gives From 1000 and To long.MaxValue, while Any gives
            // no range at all.
            return from is null ? null : new ProtoLongRange { From = from.Value, To = long.MaxValue };
        }

        public static ProtoLongRange ToProtoLongRange(this StrategyFundsInManagement self)
        {
            // Funds are listed in whole dollars and scaled once below.
            long fromInUsd = self switch
            {
                StrategyFundsInManagement.FromZero => 0,
                StrategyFundsInManagement.FromOneThousand => 1_000,
                StrategyFundsInManagement.FromTenThousand => 10_000,
                StrategyFundsInManagement.FromFiftyThousand => 50_000,
                StrategyFundsInManagement.FromOneHundredThousand => 100_000,
                StrategyFundsInManagement.FromFiveHundredThousand => 500_000,
                StrategyFundsInManagement.FromOneMillion => 1_000_000,
                _ => throw new ArgumentOutOfRangeException(nameof(self), self, null)
            };

            // Converted to cents here, so FromTenThousand gives From 1_000_000; long keeps
            // FromOneMillion's 100_000_000 well in range.
            return new ProtoLongRange { From = fromInUsd * 100, To = long.MaxValue };
        }

        public static ProtoIntRange ToProtoIntRange(this StrategyFollowersAmount self)
        {
            // Follower counts are sent as they are, with no scaling; FromFifty gives From 50 and
            // To int.MaxValue.
            var from = self switch
            {
                StrategyFollowersAmount.FromZero => 0,
                StrategyFollowersAmount.FromTen => 10,
                StrategyFollowersAmount.FromFifty => 50,
                StrategyFollowersAmount.FromOneHundred => 100,
                StrategyFollowersAmount.FromTwoHundredAndFifty => 250,
                StrategyFollowersAmount.FromFiveHundred => 500,
                _ => throw new ArgumentOutOfRangeException(nameof(self), self, null)
            };

            return new ProtoIntRange { From = from, To = int.MaxValue };
        }

        /// <summary>
        /// The least age of a strategy; zero for Any.
        /// </summary>
        public static TimeSpan ToTimeSpan(this StrategyAge self) => self switch
        {
            StrategyAge.Any => TimeSpan.Zero,
            StrategyAge.MoreThanOneWeek => TimeSpan.FromDays(7),
            StrategyAge.MoreThanOneMonth => TimeSpan.FromDays(30),
            StrategyAge.MoreThanThreeMonths => TimeSpan.FromDays(91),
            StrategyAge.MoreThanSixMonths => TimeSpan.FromDays(182),
            StrategyAge.MoreThanOneYear => TimeSpan.FromDays(365),
            _ => throw new ArgumentOutOfRangeException(nameof(self), self, null)
        };
    }
}
