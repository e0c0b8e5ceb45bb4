/*
 * Protection context that can create a LanmeTorProtection, which may be null.
 */
using Mobile.Domain.Protection;

namespace Mobile.Domain.Context
{
    public interface ILanmeTorContext : IProtectionContext
    {
        LanmeTorProtection? CreateProtection();
    }
}
