using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Same binding as MethodDelegateBinder, but the target is a constructor, and each generated
	/// stub returns a new instance.
	/// </summary>
	internal sealed class ConstructorDelegateBinder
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

		static ConstructorDelegateBinder()
		{
			bool flag = Type.GetTypeFromHandle(MulticastDelegateHandle.Get()) == null;
			if (!flag)
			{
				ConstructorDelegateBinder.moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		/// <summary>
		/// Arguments follow the same token rules as MethodDelegateBinder.Bind, and 16777215
		/// again means no context type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public static void Bind(int typeToken, int memberToken, int contextTypeToken)
		{
			Type type;
			ConstructorInfo constructorInfo;
			try
			{
				type = Type.GetTypeFromHandle(ConstructorDelegateBinder.moduleHandle.ResolveTypeHandle(typeToken));
				bool flag = contextTypeToken == 16777215;
				object objectValue;
				if (flag)
				{
					objectValue = MethodBase.GetMethodFromHandle(ConstructorDelegateBinder.moduleHandle.ResolveMethodHandle(memberToken));
				}
				else
				{
					objectValue = MethodBase.GetMethodFromHandle(ConstructorDelegateBinder.moduleHandle.ResolveMethodHandle(memberToken), ConstructorDelegateBinder.moduleHandle.ResolveTypeHandle(contextTypeToken));
				}
				// This is a hard cast, so a token that resolves to an ordinary method throws
				// InvalidCastException here.
				constructorInfo = ConstructorInfoCast.Cast(objectValue);
			}
			catch (Exception)
			{
				throw;
			}
			FieldInfo[] array = type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			checked
			{
				for (int i = 0; i < (int)FieldArrayLength.Length(array); i++)
				{
					FieldInfo fieldInfo = array[i];
					try
					{
						// The stub takes exactly the constructor's parameters, with no receiver
						// slot, because Newobj creates the object.
						ParameterInfo[] parameters = constructorInfo.GetParameters();
						int num = (int)ParameterArrayLength.Length(parameters);
						Type[] array2 = TypeArrayFactory.Create(num);
						for (int j = 0; j < num; j++)
						{
							array2[j] = parameters[j].ParameterType;
						}
						// The stub's return type is the constructed type.
						DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, constructorInfo.DeclaringType, array2, type, true);
						ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
						// Each argument load is guarded, so a parameterless constructor emits no
						// loads.
						bool flag2 = num > 0;
						if (flag2)
						{
							iLGenerator.Emit(OpCodes.Ldarg_0);
						}
						bool flag3 = num > 1;
						if (flag3)
						{
							iLGenerator.Emit(OpCodes.Ldarg_1);
						}
						bool flag4 = num > 2;
						if (flag4)
						{
							iLGenerator.Emit(OpCodes.Ldarg_2);
						}
						bool flag5 = num > 3;
						if (flag5)
						{
							iLGenerator.Emit(OpCodes.Ldarg_3);
						}
						bool flag6 = num > 4;
						if (flag6)
						{
							int num2 = 4;
							int num3 = num - 1;
							for (int k = num2; k <= num3; k++)
							{
								iLGenerator.Emit(OpCodes.Ldarg_S, (byte)k);
							}
						}
						// Newobj allocates the object, runs the constructor and leaves the
						// instance on the stack for Ret.
						iLGenerator.Emit(OpCodes.Newobj, constructorInfo);
						iLGenerator.Emit(OpCodes.Ret);
						Delegate @delegate = dynamicMethod.CreateDelegate(type);
						fieldInfo.SetValue(null, @delegate);
					}
					catch (Exception)
					{
					}
				}
			}
		}
	}
}
