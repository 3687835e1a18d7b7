namespace LorroFen.BrowserExtensions;

using System;
using System.Reflection;
using System.Text;

// ReSharper disable InconsistentNaming
internal sealed class MemberNameFormatter
{
    /// <summary>
    /// Set once in the static constructor and never changed in the code shown.
    /// </summary>
    internal static bool enabled;

    static MemberNameFormatter()
    {
        enabled = HiddenNumbers.Get(2852) != 0;
    }

    public static bool Enabled
    {
        get
        {
            try
            {
                return enabled;
            }
            catch (Exception ex)
            {
                ExceptionRecorder.Record(ex);
                throw;
            }
        }
    }
    
    /// <summary>
    /// Uses the default separator choice for nested types.
    /// </summary>
    public static string GetFullName(Type type)
    {
        try
        {
            return GetFullName(type, HiddenNumbers.Get(2816) != 0);
        }
        catch (Exception ex)
        {
            ExceptionRecorder.Record(ex, type);
            throw;
        }
    }

    /// <summary>
    /// Recurses through declaring types, so a nested type's name is its outer chain joined by
    /// separators. The flag picks a separator for the nested-type boundary only; the outer name
    /// itself is joined with the regular separator.
    /// </summary>
    public static string GetFullName(Type type, bool useNestedSeparator)
    {
        try
        {
            if (DeclaringTypeReader.Get(type) != null)
            {
                return StringConcatenation.Concat(GetFullName(DeclaringTypeReader.Get(type), useNestedSeparator),
                    useNestedSeparator ? HiddenStrings.Get(7784) : HiddenStrings.Get(1427),
                    MemberNameReader.Get(type));
            }
            
            return StringConcatenation.Concat(NamespaceReader.Get(type),
                HiddenStrings.Get(1427), MemberNameReader.Get(type));
        }
        catch (Exception ex)
        {
            ExceptionRecorder.Record(ex, type, useNestedSeparator);
            throw;
        }
    }
	
    /// <summary>
    /// Prefixes the field name with the full name of its declaring type.
    /// </summary>
    public static string GetFullName(FieldInfo field)
    {
        try
        {
            return StringConcatenation.Concat(GetFullName(DeclaringTypeReader.Get(field), HiddenNumbers.Get(2820) != 0),
                HiddenStrings.Get(1427), MemberNameReader.Get(field));
        }
        catch (Exception ex)
        {
            ExceptionRecorder.Record(ex, field);
            throw;
        }
    }

    /// <summary>
    /// Builds the declaring type's name, the method name, an optional generic-argument list and the
    /// parameter list. Each list gets separators only between items, not before the first.
    /// </summary>
    public static string GetFullName(MethodInfo method)
    {
        StringBuilder builder = default;
        Type[] genericArguments = default;
        int genericIndex = default;
        ParameterInfo[] parameters = default;
        int parameterIndex = default;
        string parameterTypeName = default;
        try
        {
            builder = StringBuilderFactory.Create();
            StringBuilderAppender.Append(builder, GetFullName(DeclaringTypeReader.Get(method), HiddenNumbers.Get(2824) != 0));
            StringBuilderAppender.Append(builder, HiddenStrings.Get(1427));
            StringBuilderAppender.Append(builder, MemberNameReader.Get(method));
            if (GenericMethodCheck.IsGenericMethod(method))
            {
                genericArguments = GenericArgumentsReader.Get(method);
                StringBuilderAppender.Append(builder, HiddenStrings.Get(6220));
                for (genericIndex = HiddenNumbers.Get(2828);
                     genericIndex < (int)TypeArrayLength.Length(genericArguments);
                     genericIndex += HiddenNumbers.Get(2836)) 
                {
                    if (genericIndex > HiddenNumbers.Get(2832))
                    {
                        StringBuilderAppender.Append(builder, HiddenStrings.Get(6271));
                    }
                    
                    StringBuilderAppender.Append(builder, MemberNameReader.Get(genericArguments[genericIndex]));
                }
                
                StringBuilderAppender.Append(builder, HiddenStrings.Get(6223));
            }

            StringBuilderAppender.Append(builder, HiddenStrings.Get(6277));
            parameters = ParameterListReader.Get(method);
            for (parameterIndex = HiddenNumbers.Get(2840);
                 parameterIndex < (int)ParameterArrayLength.Length(parameters);
                 parameterIndex += HiddenNumbers.Get(2848))
            {
                if (parameterIndex > HiddenNumbers.Get(2844))
                {
                    StringBuilderAppender.Append(builder, HiddenStrings.Get(7787));
                }
                
                // This placeholder is kept when the parameter type is null.
                parameterTypeName = HiddenStrings.Get(7792);

                if (ParameterTypeReader.Get(parameters[parameterIndex]) != null)
                {
                    parameterTypeName = MemberNameReader.Get(ParameterTypeReader.Get(parameters[parameterIndex]));
                }

                // Each parameter appears as its type name joined to its parameter name by a
                // separator.
                StringBuilderAppender.Append(builder, StringConcatenation.Concat(parameterTypeName,
                    HiddenStrings.Get(6280),
                    ParameterNameReader.Get(parameters[parameterIndex])));
            }
            
            StringBuilderAppender.Append(builder, HiddenStrings.Get(6283));
            return StringBuilderTextReader.Get(builder);
        }
        catch (Exception ex)
        {
            ExceptionRecorder.Record(ex, method, builder, genericArguments, genericIndex,
                parameters, parameterIndex, parameterTypeName);
            throw;
        }
    }
}
