using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Called in catch blocks that rethrow: each method records the calling frame in
	/// ContextEventArgsFileToken.reason and the values it held in BookmarkScopeFileToken.reason,
	/// and never throws itself.
	/// </summary>
	internal sealed class OptionsInvokerFileToken
	{
		private static readonly object reason = new object();

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static void IncreaseReference(Exception exception, params object[] values)
		{
			Record(values);
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static void QuoteAspect(Exception exception, params object[] values)
		{
			Record(values);
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static void ListSymbol(Exception exception, params object[] values)
		{
			Record(values);
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static void Reduce(Exception exception, params object[] values)
		{
			Record(values);
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static void BatchBuildTemplate(Exception exception, params object[] values)
		{
			Record(values);
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static void FreeNetwork(Exception exception, params object[] values)
		{
			Record(values);
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		internal static void ExitToolbox(Exception exception, params object[] values)
		{
			Record(values);
		}

		/// <summary>
		/// Frame 2 is the method whose catch block called the public method above.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		private static void Record(object[] values)
		{
			try
			{
				var frame = new StackFrame(2, false);
				lock (reason)
				{
					ContextEventArgsFileToken.reason ??= new List<StackFrame>();
					BookmarkScopeFileToken.reason ??= new Dictionary<StackFrame, object[]>();
					ContextEventArgsFileToken.reason.Add(frame);
					BookmarkScopeFileToken.reason[frame] = values;
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
