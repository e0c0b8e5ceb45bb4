/*
 * Computes a string hash code for an exception.
 */
using System.Text;

namespace Core.Tools.Application.Exceptions
{
	public interface IHashCodeCalculator
	{
		string CalculateHashCode(Exception exception);
	}
}
