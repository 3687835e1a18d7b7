using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace LorroFen.BrowserExtensions
{
	/// <summary>
	/// Binds delegate fields to a constructor that is called on existing storage passed by
	/// reference, rather than one that allocates a new object.
	/// </summary>
	internal sealed class InPlaceConstructorDelegateBinder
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

		static InPlaceConstructorDelegateBinder()
		{
			bool flag = Type.GetTypeFromHandle(MulticastDelegateHandle.Get()) == null;
			if (!flag)
			{
				InPlaceConstructorDelegateBinder.moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public static void Bind(int typeToken, int memberToken, int contextTypeToken)
		{
			Type type;
			ConstructorInfo constructorInfo;
			object objectValue;
			try
			{
				type = Type.GetTypeFromHandle(InPlaceConstructorDelegateBinder.moduleHandle.ResolveTypeHandle(typeToken));
				bool flag = contextTypeToken == 16777215;
				if (flag)
				{
					objectValue = MethodBase.GetMethodFromHandle(InPlaceConstructorDelegateBinder.moduleHandle.ResolveMethodHandle(memberToken));
				}
				else
				{
					objectValue = MethodBase.GetMethodFromHandle(InPlaceConstructorDelegateBinder.moduleHandle.ResolveMethodHandle(memberToken), InPlaceConstructorDelegateBinder.moduleHandle.ResolveTypeHandle(contextTypeToken));
				}
				// This is a hard cast, so the method token must resolve to a constructor.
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
						ParameterInfo[] parameters = constructorInfo.GetParameters();
						// The parameter count is the constructor's count plus one for the by-ref
						// target. A two-argument constructor, for example, gives a three-parameter
						// stub.
						int num = (int)ParameterArrayLength.Length(parameters) + 1;
						Type[] array2 = TypeArrayFactory.Create(num);
						// Slot 0 is always a by-ref to the declaring type, so the constructor
						// initializes the caller's value in place.
						array2[0] = constructorInfo.DeclaringType.MakeByRefType();
						int num2 = 1;
						int num3 = num - 1;
						for (int j = num2; j <= num3; j++)
						{
							array2[j] = parameters[j - 1].ParameterType;
						}
						// The stub returns void, because the result is the storage passed in and
						// not a return value.
						DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, null, array2, type, true);
						ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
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
							int num4 = 4;
							int num5 = num - 1;
							for (int k = num4; k <= num5; k++)
							{
								iLGenerator.Emit(OpCodes.Ldarg_S, (byte)k);
							}
						}
						// Call, not Newobj, runs the constructor on the address in argument 0
						// without allocating.
						iLGenerator.Emit(OpCodes.Call, constructorInfo);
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
