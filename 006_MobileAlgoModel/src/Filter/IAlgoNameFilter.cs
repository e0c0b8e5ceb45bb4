/*
 * Declares a test of whether an algo name matches a search keyword.
 */
namespace Mobile.AlgoModel.Filter;

public interface IAlgoNameFilter
{
    bool Matches(string keyword, string algoName);
}
