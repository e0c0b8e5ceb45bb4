/*
 * Country record with a numeric id, a name, two- and three-letter codes, and phone codes as a
 * string array.
 */
namespace Mobile.Domain.Repositories.Countries
{
    public interface ICountry
    {
        long Id { get; }
        string Name { get; }
        string Alpha2 { get; }
        string Alpha3 { get; }
        string[] Phones { get; }
    }
}
