using Core.BrokerConfiguration;
using Core.GuiSettings.Model;
using Mobile.Domain.Parameters;
using Mobile.Domain.Repositories;
using Mobile.ViewModels.Apps.Menu.Items.Refer;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The side menu's refer item: the partner centre when the GUI settings enable it, else the simple
/// share when the broker configuration shows refer, else none.
/// </summary>
public class ReferMenuTypeTests
{
    [Theory]
    [InlineData(true, false, ReferMenuType.SimpleShare)]
    [InlineData(false, false, ReferMenuType.None)]
    [InlineData(false, true, ReferMenuType.ReferralProgram)]
    public void The_refer_item_follows_the_broker_and_the_partner_centre(bool showRefer, bool partnerCentre, ReferMenuType expected)
    {
        using var referMenuType = new ReferMenuTypeValueSource(
            Stub.Of<IBrokerConfigurationRepository>(("CurrentBrokerConfiguration", new BrokerConfiguration { ShowRefer = showRefer })),
            Stub.Of<ICIdGuiSettingsStorage>(("GetSection", new IntroducingBrokersSettingsSection { EnablePartnerCenter = partnerCentre })));

        Assert.Equal(expected, referMenuType.Value);
    }
}
