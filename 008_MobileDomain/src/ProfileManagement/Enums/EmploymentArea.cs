/*
 * Employment areas with implicit values in declaration order, so inserting a member shifts every
 * later number. The default value, 0, is FinancialServices.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum EmploymentArea
    {
        FinancialServices,
        Accountancy,
        AdminOrSecretarial,
        Agriculture,
        CateringOrHospitality,
        CreativeOrMedia,
        Consultancy,
        ConstructionsAndRealEstate,
        Education,
        EmergencyServices,
        Energy,
        Engineering,
        HealthOrMedicine,
        HmForces,
        Hr,
        IT,
        Legal,
        LeisureOrEntertainmentOrTourism,
        Manufacturing,
        MarketingOrPrOrAdvertising,
        Pharmaceuticals,
        PropertyOrConstructionsOrTrades,
        Retail,
        Sales,
        SocialCareOrServices,
        Telecommunications,
        TransportOrLogistics,
        /// <summary>
        /// Other is 27, the last member before the blank line.
        /// </summary>
        Other,

        /// <summary>
        /// Numbering continues here: Administrative is 28 and Banking, the last member, is 50.
        /// Appending after Banking leaves all existing numbers unchanged.
        /// </summary>
        Administrative,
        Architecture,
        Arts,
        Business,
        Community,
        Cleaning,
        Computers,
        Construction,
        Farming,
        Food,
        Governmen,
        Healthcare,
        Installation,
        Life,
        Management,
        Military,
        Nurses,
        Personal,
        Production,
        Protective,
        Temp,
        Transport,
        Banking
    }
}
