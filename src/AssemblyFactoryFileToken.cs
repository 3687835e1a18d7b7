using System;
using System.Reflection;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds a writable static Assembly field, which is null until it is assigned.
	/// </summary>
	internal sealed class AssemblyFactoryFileToken
	{
		[NonSerialized]
		internal static Assembly reason;
	}
}
