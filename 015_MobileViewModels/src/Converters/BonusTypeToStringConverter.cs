/*
 * Maps a bonus type to its localized noun for display, through one shared instance.
 */
using System;
using Core.Binding.Converters;
using Mobile.Domain.Bonuses;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Converters
{
    public sealed class BonusTypeToStringConverter : ValueConverter<BonusType, string>
    {
        public static readonly BonusTypeToStringConverter Instance = new BonusTypeToStringConverter();

        private BonusTypeToStringConverter()
        {
        }

        protected override string TypedConvert(BonusType value, object parameter)
        {
            switch (value)
            {
                case BonusType.Deposit:
                    return MobileStrings.DepositAsNoun;
                case BonusType.Withdraw:
                    return MobileStrings.WithdrawalAsNoun;
                default:
                    // Only deposit and withdrawal are handled. Any other value, including a newly
                    // added enum member, throws, so a new member needs a case here.
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
    }
}
