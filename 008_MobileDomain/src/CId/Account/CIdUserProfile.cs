/*
 * An account profile whose values are all set in the constructor. Afterwards only Update can
 * change them, by copying from another profile, so the same instance is refreshed in place and
 * anyone holding it sees the new values.
 */
namespace Mobile.Domain.CId.Account;

public class CIdUserProfile : ICIdUserProfile
{
    public CIdUserProfile(long userId, string email, string nickname, string authToken, bool isEmailConfirmed, DateTime registrationDateInUtc, string preferredLanguage,
        TimeSpan? timezoneShift, bool saveAuthToken, CTIdStatus cTIdStatus)
    {
        UserId = userId;
        Email = email;
        Nickname = nickname;
        AuthToken = authToken;
        IsEmailConfirmed = isEmailConfirmed;
        RegistrationDateInUtc = registrationDateInUtc;
        PreferredLanguage = preferredLanguage;
        TimezoneShift = timezoneShift;
        SaveAuthToken = saveAuthToken;
        CTIdStatus = cTIdStatus;
    }

    public bool SaveAuthToken { get; private set; }

    public CTIdStatus CTIdStatus { get; private set; }

    /// <summary>
    /// Get-only, so it is fixed for the object's life and Update leaves it unchanged.
    /// </summary>
    public long UserId { get; }

    public string Email { get; private set; }

    public string Nickname { get; private set; }

    public string AuthToken { get; private set; }

    public bool IsEmailConfirmed { get; private set; }

    public DateTime RegistrationDateInUtc { get; private set; }

    public string PreferredLanguage { get; private set; }

    public TimeSpan? TimezoneShift { get; private set; }

    /// <summary>
    /// Overwrites every property except UserId with newProfile's values. The two ids are not
    /// compared, so the caller must pass the matching profile.
    /// </summary>
    public void Update(CIdUserProfile newProfile)
    {
        Email = newProfile.Email;
        Nickname = newProfile.Nickname;
        AuthToken = newProfile.AuthToken;
        IsEmailConfirmed = newProfile.IsEmailConfirmed;
        RegistrationDateInUtc = newProfile.RegistrationDateInUtc;
        PreferredLanguage = newProfile.PreferredLanguage;
        TimezoneShift = newProfile.TimezoneShift;
        SaveAuthToken = newProfile.SaveAuthToken;
        CTIdStatus = newProfile.CTIdStatus;
    }
}
