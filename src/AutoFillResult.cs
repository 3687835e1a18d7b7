namespace LorroFen.BrowserExtensions;

using Newtonsoft.Json;
using System;

/// <summary>
/// Autofill outcome reported by the browser. FromJson also accepts payloads whose mappings arrive
/// as an embedded JSON string.
/// </summary>
public class AutoFillResult
{
    private bool allFieldsFound;
    private AutoFillElement[] autoFillMappings;

    public AutoFillResult()
    {
    }
    
    [JsonProperty]
    public bool AllFieldsFound
    {
        get
        {
            try
            {
                return allFieldsFound;
            }
            catch (Exception exc)
            {
                ExceptionRecorder.Record(exc, this);
                throw;
            }
        }
        set
        {
            try
            {
                allFieldsFound = value;
            }
            catch (Exception exc)
            {
                ExceptionRecorder.Record(exc, this, value);
                throw;
            }
        }
    }
	
    [JsonProperty]
    public AutoFillElement[] AutoFillMappings
    {
        get
        {
            try
            {
                return autoFillMappings;
            }
            catch (Exception exc)
            {
                ExceptionRecorder.Record(exc, this);
                throw;
            }
        }
        set
        {
            try
            {
                autoFillMappings = value;
            }
            catch (Exception exc)
            {
                ExceptionRecorder.Record(exc, this, value);
                throw;
            }
        }
    }
    
    /// <summary>
    /// Computed on read and not serialized, because it has no JsonProperty. A null or too-short
    /// mapping list gives the preset failure value. Otherwise the result is true if any one of the
    /// three field kinds was found.
    /// </summary>
    public bool Success
    {
        get
        {
            bool success = default;
            bool hasFirstField = default, hasSecondField = default, hasDefaultField = default;
            AutoFillElement[] mappings = default;
            int index = default;
            AutoFillElement element = default;
            try
            {
                success = HiddenNumbers.Get(704) != 0;
                if (AutoFillMappings == null
                    || (int)AutoFillElementCount.Length(AutoFillMappings) < HiddenNumbers.Get(708))
                {
                    return success;
                }

                hasFirstField = HiddenNumbers.Get(712) != 0;
                hasSecondField = HiddenNumbers.Get(716) != 0;
                hasDefaultField = HiddenNumbers.Get(720) != 0;
                
                mappings = AutoFillMappings;
                for (index = HiddenNumbers.Get(724);
                     index < (int)AutoFillElementCount.Length(mappings);
                     index += HiddenNumbers.Get(752))
                {
                    element = mappings[index];
                    // For elements of the matching kind, the inner checks set the first or second
                    // flag by subtype. Any other element counts toward the default flag only when
                    // its subtype value is 0.
                    if ((int)AutoFillElementResult.Get(element) == HiddenNumbers.Get(728))
                    {
                        if ((int)AutoFillElementMode.Get(element) == HiddenNumbers.Get(732))
                        {
                            hasFirstField = HiddenNumbers.Get(736) != 0;
                        } 
                        else if ((int)AutoFillElementMode.Get(element) == HiddenNumbers.Get(740))
                        {
                            hasSecondField = HiddenNumbers.Get(744) != 0;
                        }
                    }
                    else if ((int)AutoFillElementMode.Get(element) == 0)
                    {
                        hasDefaultField = HiddenNumbers.Get(748) != 0;
                    }
                }

                // Uses non-short-circuit OR; the three flags are plain bools, so there is no side
                // effect to skip.
                success = hasFirstField | hasSecondField | hasDefaultField;
                
                return success;
            }
            catch (Exception exc)
            {
                ExceptionRecorder.Record(exc, this, success, hasFirstField, hasSecondField, hasDefaultField,
                    mappings, index, element);
                throw;
            }
        }
    }
    
    /// <summary>
    /// First tries the normal shape. On any deserialization error it retries with the mappings as a
    /// JSON string; if that also fails, the exception propagates.
    /// </summary>
    public static AutoFillResult FromJson(string json)
    {
        AutoFillResult result = default;
        try
        {
            result = ReferenceDesignerFileToken.reason; 
            try
            {
                // DeserializeObject returns null for a "null" or empty input without throwing, so
                // a null result is possible.
                result = JsonConvert.DeserializeObject<AutoFillResult>(json); 
            } 
            catch (Exception)
            {
                result = AutoFillResultWithBrokenJson.FromJson(json);
            }
            
            return result;
        }
        catch (Exception exc)
        {
            ExceptionRecorder.Record(exc, json, result);
            throw;
        }
    }
}
