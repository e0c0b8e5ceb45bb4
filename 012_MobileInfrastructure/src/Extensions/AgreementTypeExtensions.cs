/*
 * Converts between the domain AgreementType and the protobuf agreement type used in account server
 * messages. Only one agreement type is mapped each way, and any other value throws
 * ArgumentOutOfRangeException. A new type in either enum therefore needs an arm in both switches.
 */
using System;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.AgreementConfirmation;

namespace Mobile.Infrastructure.Extensions
{
    /// <summary>
    /// Maps agreement types between the domain and the account server's messages.
    /// </summary>
    public static class AgreementTypeExtensions
    {
        public static ProtoCIDAgreementType ToProto(this AgreementType agreementType) => agreementType switch
        {
            AgreementType.CTraderEula => ProtoCIDAgreementType.CTRADER_EULA,
            _ => throw new ArgumentOutOfRangeException(nameof(agreementType), agreementType, null)
        };

        public static AgreementType ToDomain(this ProtoCIDAgreementType agreementType) => agreementType switch
        {
            ProtoCIDAgreementType.CTRADER_EULA => AgreementType.CTraderEula,
            _ => throw new ArgumentOutOfRangeException(nameof(agreementType), agreementType, null)
        };
    }
}
