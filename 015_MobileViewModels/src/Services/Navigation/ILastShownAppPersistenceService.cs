/*
 * Stores the kind of app shown last; it can be read and set.
 */
using System;
using Mobile.Domain.Services.App;

namespace Mobile.ViewModels.Services.Navigation;

public interface ILastShownAppPersistenceService
{
    AppKind AppKind { get; set; }
}
