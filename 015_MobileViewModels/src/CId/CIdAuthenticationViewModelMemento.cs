/*
 * Persisted state for the CId authentication screens: the last email or ID entered, whether a
 * login succeeded, and a phone owner id and number. The class map registers each of the four
 * properties with a getter and setter.
 */
using Core.Container;
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.CId;

public class CIdAuthenticationViewModelMemento : IRootMemento
{
    public string EmailOrCtid { get; set; }

    public bool WasLoggedIn { get; set; }

    public long? PhoneOwnerId { get; set; }

    public string PhoneNumber { get; set; }
}

public class CIdAuthenticationViewModelMementoMap : ClassMap<CIdAuthenticationViewModelMemento>
{
    public CIdAuthenticationViewModelMementoMap()
    {
        // Each entry is keyed by its property name through nameof, so renaming a property changes
        // its stored key.
        Map(nameof(CIdAuthenticationViewModelMemento.EmailOrCtid), memento => memento.EmailOrCtid, (memento, s) => memento.EmailOrCtid = s);
        Map(nameof(CIdAuthenticationViewModelMemento.WasLoggedIn), memento => memento.WasLoggedIn, (memento, b) => memento.WasLoggedIn = b);
        Map(nameof(CIdAuthenticationViewModelMemento.PhoneOwnerId), memento => memento.PhoneOwnerId, (memento, i) => memento.PhoneOwnerId = i);
        Map(nameof(CIdAuthenticationViewModelMemento.PhoneNumber), memento => memento.PhoneNumber, (memento, p) => memento.PhoneNumber = p);
    }
}
