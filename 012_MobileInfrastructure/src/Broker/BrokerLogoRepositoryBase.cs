/*
 * Supplies small broker logos and caches one per broker name. A derived class maps the name to a
 * resource. If the common resources have no such image, a colored-letter logo is built from a
 * hash-based color and the first character of the title.
 */
using System.Collections.Generic;
using Core.Tools.Extensions;
using Mobile.Domain.Broker;

namespace Mobile.Infrastructure.Broker;

public abstract class BrokerLogoRepositoryBase : IBrokerLogoRepository
{
    private readonly IBrokerColorCalculator _brokerColorCalculator;
    private readonly Dictionary<string, BrokerLogoColor> _brokerLogoColorCache;
    private readonly IImageFromCommonResourcesProvider _imageFromCommonResourcesProvider;
    private readonly Dictionary<string, IBrokerLogo> _smallLogosCache;

    protected BrokerLogoRepositoryBase(
        IImageFromCommonResourcesProvider imageFromCommonResourcesProvider,
        IBrokerColorCalculator brokerColorCalculator)
    {
        _smallLogosCache = new Dictionary<string, IBrokerLogo>();
        _brokerLogoColorCache = new Dictionary<string, BrokerLogoColor>();
        _imageFromCommonResourcesProvider = imageFromCommonResourcesProvider;
        _brokerColorCalculator = brokerColorCalculator;
    }

    public IBrokerLogo GetSmallLogo(string brokerName, string brokerTitle)
    {
        var resourceName = GetResourceNameForSmallLogo(brokerName);
        // The cache is keyed by broker name only, so the title given on the first call decides the
        // letter shown for that name afterwards.
        if (_smallLogosCache.TryGetValue(brokerName, out var brokerLogo))
        {
            return brokerLogo.NotNull();
        }

        brokerLogo = _imageFromCommonResourcesProvider.Get(resourceName) ?? CreateNoneBrokerIcon(brokerName, brokerTitle);
        _smallLogosCache[brokerName] = brokerLogo;
        return brokerLogo;
    }

    protected abstract string GetResourceNameForSmallLogo(string brokerName);

    private ColoredLetterBrokerLogo CreateNoneBrokerIcon(string brokerName, string brokerTitle)
    {
        BrokerLogoColor backgroundBrokerLogoColor;
        // Colors are cached separately by name; within this class the logo cache already prevents
        // a second build for the same name.
        if (_brokerLogoColorCache.TryGetValue(brokerName, out var cachedBrokerLogoColor))
        {
            backgroundBrokerLogoColor = cachedBrokerLogoColor;
        }
        else
        {
            var brokerLogoColor = _brokerColorCalculator.Calculate(brokerName);
            backgroundBrokerLogoColor = brokerLogoColor;
            _brokerLogoColorCache[brokerName] = brokerLogoColor;
        }

        return new ColoredLetterBrokerLogo(backgroundBrokerLogoColor, GetFirstLettersString(brokerTitle));
    }

    private static string GetFirstLettersString(string brokerTitle)
    {
        // Takes the first character only, e.g. "Alpha Markets" gives "A"; null or empty titles
        // give an empty string.
        return string.IsNullOrEmpty(brokerTitle) ? string.Empty : brokerTitle.Substring(0, 1);
    }
}
