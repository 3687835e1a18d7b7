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
        enabled = AddinInfoFileToken.IncreaseReference(2852) != 0;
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
            return GetFullName(type, AddinInfoFileToken.IncreaseReference(2816) != 0);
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
                    useNestedSeparator ? BookmarkSiteFileToken.IncreaseReference(7784) : BookmarkSiteFileToken.IncreaseReference(1427),
                    TemplateTreeFileToken.IncreaseReference(type));
            }
            
            return StreamServiceFileToken.IncreaseReference(ToolbarOptionsFileToken.IncreaseReference(type),
                BookmarkSiteFileToken.IncreaseReference(1427), TemplateTreeFileToken.IncreaseReference(type));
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
            return StreamServiceFileToken.IncreaseReference(GetFullName(QueueResolverFileToken.IncreaseReference(field), AddinInfoFileToken.IncreaseReference(2820) != 0),
                BookmarkSiteFileToken.IncreaseReference(1427), TemplateTreeFileToken.IncreaseReference(field));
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
            BitmapLayoutFileToken.IncreaseReference(builder, GetFullName(QueueResolverFileToken.IncreaseReference(method), AddinInfoFileToken.IncreaseReference(2824) != 0));
            BitmapLayoutFileToken.IncreaseReference(builder, BookmarkSiteFileToken.IncreaseReference(1427));
            BitmapLayoutFileToken.IncreaseReference(builder, TemplateTreeFileToken.IncreaseReference(method));
            if (LineDictionaryFileToken.IncreaseReference(method))
            {
                genericArguments = ActionStreamFileToken.IncreaseReference(method);
                BitmapLayoutFileToken.IncreaseReference(builder, BookmarkSiteFileToken.IncreaseReference(6220));
                for (genericIndex = AddinInfoFileToken.IncreaseReference(2828);
                     genericIndex < (int)StoreServiceFileToken.IncreaseReference(genericArguments);
                     genericIndex += AddinInfoFileToken.IncreaseReference(2836)) 
                {
                    if (genericIndex > AddinInfoFileToken.IncreaseReference(2832))
                    {
                        BitmapLayoutFileToken.IncreaseReference(builder, BookmarkSiteFileToken.IncreaseReference(6271));
                    }
                    
                    BitmapLayoutFileToken.IncreaseReference(builder, TemplateTreeFileToken.IncreaseReference(genericArguments[genericIndex]));
                }
                
                BitmapLayoutFileToken.IncreaseReference(builder, BookmarkSiteFileToken.IncreaseReference(6223));
            }

            BitmapLayoutFileToken.IncreaseReference(builder, BookmarkSiteFileToken.IncreaseReference(6277));
            parameters = QueueInfoFileToken.IncreaseReference(method);
            for (parameterIndex = AddinInfoFileToken.IncreaseReference(2840);
                 parameterIndex < (int)BookmarkTokenFileToken.IncreaseReference(parameters);
                 parameterIndex += AddinInfoFileToken.IncreaseReference(2848))
            {
                if (parameterIndex > AddinInfoFileToken.IncreaseReference(2844))
                {
                    BitmapLayoutFileToken.IncreaseReference(builder, BookmarkSiteFileToken.IncreaseReference(7787));
                }
                
                // This placeholder is kept when the parameter type is null.
                parameterTypeName = BookmarkSiteFileToken.IncreaseReference(7792);

                if (DomainStreamFileToken.IncreaseReference(parameters[parameterIndex]) != null)
                {
                    parameterTypeName = TemplateTreeFileToken.IncreaseReference(DomainStreamFileToken.IncreaseReference(parameters[parameterIndex]));
                }

                // Each parameter appears as its type name joined to its parameter name by a
                // separator.
                BitmapLayoutFileToken.IncreaseReference(builder, StreamServiceFileToken.IncreaseReference(parameterTypeName,
                    BookmarkSiteFileToken.IncreaseReference(6280),
                    XmlFileStreamFileToken.IncreaseReference(parameters[parameterIndex])));
            }
            
            BitmapLayoutFileToken.IncreaseReference(builder, BookmarkSiteFileToken.IncreaseReference(6283));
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
