/*
 * Value source of integer arrays that adds no members to IValueSource<int[]>.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.CreateAccount.Demo
{
    public interface ICreateDemoAccountLeveragesValueSource : IValueSource<int[]>
    {
    }
}
