/*
 * Returns the text after the last "/", so "a/b/c.jpg" gives "c.jpg" and a string without "/" comes
 * back whole.
 */
using System;
using System.Linq;
namespace Mobile.Infrastructure.Services.Photo;
public class PathParser
{
	public static string GetFileName(string pathString)
	{
		return pathString.Split(Convert.ToChar("/")).Last();
	}
}
