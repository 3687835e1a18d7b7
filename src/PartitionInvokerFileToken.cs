namespace LorroFen.BrowserExtensions;

using System;
using System.Reflection;
using System.Text;

// ReSharper disable InconsistentNaming
internal sealed class PartitionInvokerFileToken
{
    /// <summary>
    /// Set once in the static constructor and never changed in the code shown.
    /// </summary>
    internal static bool enabled;

    static PartitionInvokerFileToken()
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
            if (QueueResolverFileToken.IncreaseReference(type) != null)
            {
                return StreamServiceFileToken.IncreaseReference(GetFullName(QueueResolverFileToken.IncreaseReference(type), useNestedSeparator),
                    useNestedSeparator ? HiddenStrings.Get(7784) : HiddenStrings.Get(1427),
                    TemplateTreeFileToken.IncreaseReference(type));
            }
            
            return StreamServiceFileToken.IncreaseReference(ToolbarOptionsFileToken.IncreaseReference(type),
                HiddenStrings.Get(1427), TemplateTreeFileToken.IncreaseReference(type));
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
            return StreamServiceFileToken.IncreaseReference(GetFullName(QueueResolverFileToken.IncreaseReference(field), HiddenNumbers.Get(2820) != 0),
                HiddenStrings.Get(1427), TemplateTreeFileToken.IncreaseReference(field));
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
            builder = DeploymentDictionaryFileToken.IncreaseReference();
            BitmapLayoutFileToken.IncreaseReference(builder, GetFullName(QueueResolverFileToken.IncreaseReference(method), HiddenNumbers.Get(2824) != 0));
            BitmapLayoutFileToken.IncreaseReference(builder, HiddenStrings.Get(1427));
            BitmapLayoutFileToken.IncreaseReference(builder, TemplateTreeFileToken.IncreaseReference(method));
            if (LineDictionaryFileToken.IncreaseReference(method))
            {
                genericArguments = ActionStreamFileToken.IncreaseReference(method);
                BitmapLayoutFileToken.IncreaseReference(builder, HiddenStrings.Get(6220));
                for (genericIndex = HiddenNumbers.Get(2828);
                     genericIndex < (int)StoreServiceFileToken.IncreaseReference(genericArguments);
                     genericIndex += HiddenNumbers.Get(2836)) 
                {
                    if (genericIndex > HiddenNumbers.Get(2832))
                    {
                        BitmapLayoutFileToken.IncreaseReference(builder, HiddenStrings.Get(6271));
                    }
                    
                    BitmapLayoutFileToken.IncreaseReference(builder, TemplateTreeFileToken.IncreaseReference(genericArguments[genericIndex]));
                }
                
                BitmapLayoutFileToken.IncreaseReference(builder, HiddenStrings.Get(6223));
            }

            BitmapLayoutFileToken.IncreaseReference(builder, HiddenStrings.Get(6277));
            parameters = QueueInfoFileToken.IncreaseReference(method);
            for (parameterIndex = HiddenNumbers.Get(2840);
                 parameterIndex < (int)BookmarkTokenFileToken.IncreaseReference(parameters);
                 parameterIndex += HiddenNumbers.Get(2848))
            {
                if (parameterIndex > HiddenNumbers.Get(2844))
                {
                    BitmapLayoutFileToken.IncreaseReference(builder, HiddenStrings.Get(7787));
                }
                
                // This placeholder is kept when the parameter type is null.
                parameterTypeName = HiddenStrings.Get(7792);

                if (DomainStreamFileToken.IncreaseReference(parameters[parameterIndex]) != null)
                {
                    parameterTypeName = TemplateTreeFileToken.IncreaseReference(DomainStreamFileToken.IncreaseReference(parameters[parameterIndex]));
                }

                // Each parameter appears as its type name joined to its parameter name by a
                // separator.
                BitmapLayoutFileToken.IncreaseReference(builder, StreamServiceFileToken.IncreaseReference(parameterTypeName,
                    HiddenStrings.Get(6280),
                    XmlFileStreamFileToken.IncreaseReference(parameters[parameterIndex])));
            }
            
            BitmapLayoutFileToken.IncreaseReference(builder, HiddenStrings.Get(6283));
            return SymbolLoaderFileToken.IncreaseReference(builder);
        }
        catch (Exception ex)
        {
            ExceptionRecorder.Record(ex, method, builder, genericArguments, genericIndex,
                parameters, parameterIndex, parameterTypeName);
            throw;
        }
    }
}
