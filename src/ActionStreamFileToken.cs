using System;
using System.Runtime.CompilerServices;
using System.Reflection;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Holds one static read-only field of its own type. Returns the method's generic arguments.
	/// </summary>
	internal sealed class ActionStreamFileToken
	{
		[NonSerialized]
		protected internal static readonly ActionStreamFileToken reason;

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static Type[] IncreaseReference(MethodBase reason)
		{
			return reason.GetGenericArguments();
		}
	}
}
