/*
 * Holds five UTM parameters, which are set together in one call or cleared together, plus a
 * ParametersChanged event that tells readers to re-read them.
 */
using System;

namespace Mobile.ViewModels.Services.Advertising;

public interface IUtmParametersStorage
{
    string UtmSource { get; }

    string UtmMedium { get; }

    string UtmCampaign { get; }

    string UtmTerm { get; }

    string UtmGclid { get; }

    event Action ParametersChanged;

    void SetParameters(
        string utmSource,
        string utmMedium,
        string utmCampaign,
        string utmTerm,
        string utmGclid);

    void ClearParameters();
}
