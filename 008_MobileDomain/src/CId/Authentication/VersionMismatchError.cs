/*
 * Error whose message is a fixed localized string; it uses the single-argument Error constructor,
 * so no error code is given.
 */
using Mobile.Domain.Connection;
using Mobile.LocalizedStrings;

namespace Mobile.Domain.CId.Authentication
{
    public class VersionMismatchError : Error
    {
        public VersionMismatchError() : 
            base(MobileStrings.OldAppVersionIsNotSupportedAnymorePleaseUpdate)
        {
        }
    }
}
