/*
 * Confirmation flow made of a needs-confirmation flag, a request call and a Confirmed event.
 */
using System;

namespace Mobile.Domain.Services
{
    public interface IFirstAvailableAccountLoggedInService
    {
        bool NeedsConfirmation { get; }

        void RequestConfirmation();

        event Action Confirmed;
    }
}
