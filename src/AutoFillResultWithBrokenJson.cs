namespace LorroFen.BrowserExtensions;

using Newtonsoft.Json;
using System;

/// <summary>
/// Fallback shape for payloads whose mappings field is itself a JSON-encoded string rather than an
/// array.
/// </summary>
public class AutoFillResultWithBrokenJson
{
    private bool allFieldsFound;
    private string autoFillMappings;

    public AutoFillResultWithBrokenJson()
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
    public string AutoFillMappings
    {
        get
        {
            try
            {
                return autoFillMappings;
            }
            catch(Exception exc)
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
            catch(Exception exc)
            {
                ExceptionRecorder.Record(exc, this, value);
                throw;
            }
        }
    }
    
    /// <summary>
    /// Decodes the payload in two passes, first the outer object and then the inner mappings
    /// string, and copies the results into a regular AutoFillResult.
    /// </summary>
    public static AutoFillResult FromJson(string json)
    {
        AutoFillResultWithBrokenJson brokenResult = default;
        AutoFillElement[] mappings = default;
        try
        {
            brokenResult = JsonConvert.DeserializeObject<AutoFillResultWithBrokenJson>(json);
            // brokenResult is null when the input is JSON null, and the property access then
            // throws. A null mappings string also makes DeserializeObject throw.
            mappings = JsonConvert.DeserializeObject<AutoFillElement[]>(brokenResult.AutoFillMappings);
            AutoFillResult result = new AutoFillResult();
            result.AllFieldsFound = brokenResult.AllFieldsFound;
            result.AutoFillMappings = mappings;
            return result;
        }
        catch (Exception exc)
        {
            ExceptionRecorder.Record(exc, json, brokenResult, mappings);
            throw;
        }
    }
}
