using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Binds delegate fields at load time: each static non-public field of a type named by a
	/// metadata token gets a delegate that forwards to a method named by another token.
	/// </summary>
	internal sealed class MethodDelegateBinder
	{
		private static readonly int reason;

		private static readonly int previousGenerator;

		private static readonly int childAddress;

		private static readonly int container;

		private static readonly int parentFilter;

		private static readonly int outputHandle;

		private static readonly int nameID;

		private static readonly int generator;

		private static readonly int urlCount;

		private static readonly int currentCancel;

		private static readonly int sessionID;

		private static readonly int previousSession;

		private static readonly int messageSet;

		private static readonly int syncObjectLength;

		private static readonly int childVersion;

		private static readonly int containerEnabled;

		private static readonly int containerLength;

		private static readonly int pathCount;

		private static readonly int previousUserData;

		private static readonly int rootPropStore;

		private static readonly ModuleHandle moduleHandle;

		private int IncreaseReference
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// The module handle is set only when the MulticastDelegate type handle resolves. Otherwise
		/// it keeps its default value, and every later token lookup against it fails.
		/// </summary>
		static MethodDelegateBinder()
		{
			bool flag = Type.GetTypeFromHandle(MulticastDelegateHandle.Get()) == null;
			if (!flag)
			{
				// Tokens are resolved against the first module of the executing assembly only, so
				// all tokens passed in must belong to that module.
				MethodDelegateBinder.moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		/// <summary>
		/// NoInlining and NoOptimization keep this method as its own frame.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public static void Bind(int typeToken, int memberToken, int contextTypeToken)
		{
			Type type;
			MethodInfo methodInfo;
			// Failures while resolving tokens propagate to the caller, unlike failures while
			// binding individual fields.
			try
			{
				type = Type.GetTypeFromHandle(MethodDelegateBinder.moduleHandle.ResolveTypeHandle(typeToken));
				// 16777215 is the marker for "no context type". Any other value is resolved as the
				// declaring type, which lets methods on generic types resolve.
				bool flag = contextTypeToken == 16777215;
				object objectValue;
				if (flag)
				{
					objectValue = MethodBase.GetMethodFromHandle(MethodDelegateBinder.moduleHandle.ResolveMethodHandle(memberToken));
				}
				else
				{
					objectValue = MethodBase.GetMethodFromHandle(MethodDelegateBinder.moduleHandle.ResolveMethodHandle(memberToken), MethodDelegateBinder.moduleHandle.ResolveTypeHandle(contextTypeToken));
				}
				// This is a hard cast, so a token that resolves to a constructor throws
				// InvalidCastException here.
				methodInfo = MethodInfoCast.Cast(objectValue);
			}
			catch (Exception)
			{
				throw;
			}
			// Every static non-public field of the type is bound to the same target method.
			FieldInfo[] array = type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			for (int i = 0; i < (int)FieldArrayLength.Length(array); i++)
			{
				FieldInfo fieldInfo = array[i];
				try
				{
					Delegate @delegate;
					bool isStatic = methodInfo.IsStatic;
					if (isStatic)
					{
						@delegate = Delegate.CreateDelegate(fieldInfo.FieldType, methodInfo);
					}
					else
					{
						ParameterInfo[] parameters = methodInfo.GetParameters();
						int num = checked((int)ParameterArrayLength.Length(parameters) + 1);
						Type[] array2 = TypeArrayFactory.Create(num);
						bool isValueType = methodInfo.DeclaringType.IsValueType;
						// A value-type receiver must be passed by reference, so the call acts on
						// the caller's storage and not on a copy.
						if (isValueType)
						{
							array2[0] = methodInfo.DeclaringType.MakeByRefType();
						}
						else
						{
							// Reference-type receivers are passed as object.
							array2[0] = Type.GetTypeFromHandle(ObjectTypeHandle.Get());
						}
						for (int j = 1; j < num; j++)
						{
							array2[j] = parameters[j - 1].ParameterType;
						}
						DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, methodInfo.ReturnType, array2, type, true);
						ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
						// Arguments 0 to 3 use the short load opcodes, and the rest use Ldarg_S.
						// The byte cast limits stubs to 256 parameters.
						iLGenerator.Emit(OpCodes.Ldarg_0);
						bool flag2 = num > 1;
						if (flag2)
						{
							iLGenerator.Emit(OpCodes.Ldarg_1);
						}
						bool flag3 = num > 2;
						if (flag3)
						{
							iLGenerator.Emit(OpCodes.Ldarg_2);
						}
						bool flag4 = num > 3;
						if (flag4)
						{
							iLGenerator.Emit(OpCodes.Ldarg_3);
						}
						bool flag5 = num > 4;
						if (flag5)
						{
							int num2 = 4;
							int num3 = checked(num - 1);
							for (int k = num2; k <= num3; k++)
							{
								iLGenerator.Emit(OpCodes.Ldarg_S, (byte)k);
							}
						}
						// The opcode choice depends on the field's access flags: Callvirt when it
						// is protected internal, otherwise Call.
						iLGenerator.Emit(fieldInfo.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, methodInfo);
						iLGenerator.Emit(OpCodes.Ret);
						@delegate = dynamicMethod.CreateDelegate(type);
					}
					// Static field, so the target instance is null.
					fieldInfo.SetValue(null, @delegate);
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
