using Mobile.Domain.CId;

namespace Mobile.Domain.Analytic.Events;

/// <summary>
/// записывается когда клиент нажимает на register
/// </summary>
/// <param name="RegistrationMethod">RegisterInputTypeEnum</param>
/// <param name="MobileInputShown">мобильный номер</param>
public sealed record SignUpClickedAnalyticEvent(CIdAccountRegistrationMethod RegistrationMethod,
    string MobileInputShown)
    : IAnalyticSingleEvent,
        IAnalyticAnonymousEvent;
