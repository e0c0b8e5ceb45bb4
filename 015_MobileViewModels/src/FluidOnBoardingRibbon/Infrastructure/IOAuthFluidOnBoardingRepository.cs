using System;
using Mobile.Domain.CId.Account.InAppRules;

namespace Mobile.ViewModels.FluidOnBoardingRibbon.Infrastructure
{
    /// <summary>
    /// The ribbon rule the account server sends to OAuth builds. Rule is null until a rule arrives
    /// or when the server has none.
    /// </summary>
    public interface IOAuthFluidOnBoardingRepository
    {
        bool IsReady { get; }
        CIdUserProfileRibbonRule? Rule { get; }

        event Action Changed;
        event Action IsReadyChanged;
        event Action ProtoEventReceived;
    }
}
