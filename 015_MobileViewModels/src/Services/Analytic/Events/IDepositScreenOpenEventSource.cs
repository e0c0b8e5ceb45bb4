/*
 * Pairs a Raised event with a Raise method for announcing that a deposit screen opened.
 */
using System;

namespace Mobile.ViewModels.Services.Analytic.Events;

public interface IDepositScreenOpenEventSource
{
    event Action Raised;

    void Raise();
}
