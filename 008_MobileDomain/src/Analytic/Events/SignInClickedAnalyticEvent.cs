using Mobile.Domain.CId;

namespace Mobile.Domain.Analytic.Events;

/// <summary>
/// записывается когда клиент нажимает на signIn
/// </summary>
/// <param name="RegistrationMethod">RegisterInputTypeEnum</param>
/// <param name="MobileInputShown">мобильный номер</param>
public sealed record SignInClickedAnalyticEvent(CIdAccountRegistrationMethod RegistrationMethod,
    string MobileInputShown)
    : IAnalyticSingleEvent,
        IAnalyticAnonymousEvent;
