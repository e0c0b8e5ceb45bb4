/*
 * Maps a broker, keyed by its immutable simplified name, to path strings for sixteen GUI settings
 * JSON sections, one getter per section, from account creation through deposit currencies.
 */
namespace Mobile.Infrastructure.Server.GuiSettings;

public interface IGuiSettingsJsonPathService
{
    /// <summary>
    /// Demo and live account creation have separate paths, so a change to one leaves the other
    /// untouched.
    /// </summary>
    string GetCreateDemoAccount( string immutableSimplifiedBrokerName );
    string GetCreateLiveAccount( string immutableSimplifiedBrokerName );
    string GetCharts( string immutableSimplifiedBrokerName );
    string GetFundsManagement( string immutableSimplifiedBrokerName );
    string GetCTID( string immutableSimplifiedBrokerName );
    string GetLeverages( string immutableSimplifiedBrokerName );
    string GetLanguage( string immutableSimplifiedBrokerName );
    string GetProfileManagement( string immutableSimplifiedBrokerName );
    string GetInfo( string immutableSimplifiedBrokerName );
    string GetPartners( string immutableSimplifiedBrokerName );
    string GetJurisdiction( string immutableSimplifiedBrokerName );
    string GetPopularMarketsPerCountry( string immutableSimplifiedBrokerName );
    string GetContactInformation( string immutableSimplifiedBrokerName );
    string GetBrokerOAuth( string immutableSimplifiedBrokerName );
    /// <summary>
    /// Deposit currencies are likewise split into live and demo paths, each resolved for the same
    /// broker key.
    /// </summary>
    string GetLiveDepositCurrencies( string immutableSimplifiedBrokerName );
    string GetDemoDepositCurrencies( string immutableSimplifiedBrokerName );
}
