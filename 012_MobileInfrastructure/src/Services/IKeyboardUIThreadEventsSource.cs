/*
 * The show event carries the keyboard height as a float; the hide event carries nothing.
 */
using System;

namespace Mobile.Infrastructure.Services
{
    public interface IKeyboardUIThreadEventsSource
    {
        event Action<float> KeyboardWillShowWithHeight;
        event Action KeyboardWillHide;
    }
}
