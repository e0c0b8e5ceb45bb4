/*
 * Picks a logo color from a broker name deterministically. The UTF-8 bytes are MD5-hashed, read as
 * an unsigned integer and reduced modulo the number of BrokerLogoColor values, so the same name
 * always maps to the same color.
 */
using System;
using System.Linq;
using System.Numerics;
using System.Security.Cryptography;
using System.Text;
using Core.Container;
using Mobile.Domain.Broker;

namespace Mobile.Infrastructure.Broker;

[Export(typeof(IBrokerColorCalculator))]
public sealed class BrokerColorCalculator : IBrokerColorCalculator
{
    private readonly Lazy<BrokerLogoColor[]> _brokerLogoColors = new(() => Enum.GetValues(typeof(BrokerLogoColor)).Cast<BrokerLogoColor>().ToArray());

    public BrokerLogoColor Calculate(string brokerName)
    {
        var hashBytes = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(brokerName));
        var hash = new BigInteger(hashBytes, isUnsigned: true);
        var randomSpawnIndexFromHash = (int)(hash % _brokerLogoColors.Value.Length);
        return _brokerLogoColors.Value[randomSpawnIndexFromHash];
    }
}
