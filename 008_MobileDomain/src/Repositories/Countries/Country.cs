
/*
 * Immutable country record whose values are set once in the constructor; the phone array is stored
 * as given, not copied.
 */
namespace Mobile.Domain.Repositories.Countries;

public class Country : ICountry
{
	public Country(long id, string name, string alpha2, string alpha3, string[] phones)
	{
		Id = id;
		Name = name;
		Alpha2 = alpha2;
		Alpha3 = alpha3;
		Phones = phones;
	}

	public long Id { get; }
	public string Name { get; }
	public string Alpha2 { get; }
	public string Alpha3 { get; }
	public string[] Phones { get; }
}
