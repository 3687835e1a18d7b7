/*
 * Holds one auto-fill rule (a display name, a selector, the value to fill and a result state) and
 * converts it to and from JSON with Newtonsoft.Json. Mode and Name are serialized through string
 * proxy properties, so the enum is written as its name and the name is written without its
 * fallback. Lists are exchanged as arrays of per-element JSON strings. Empty strings are skipped
 * on read and null elements on write, and ToString returns the same JSON.
 */
namespace LorroFen.BrowserExtensions
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using System.Linq;
    using System.Runtime.CompilerServices;

    public class AutoFillElement
    {
        private string name;
        private string selector;
        private string replacementValue;
        private AutoFillMode mode;
        private AutoFillResultStates result;

        public AutoFillElement()
        {
            this.Mode = AutoFillMode.CssSelector;
            this.Name = string.Empty;
            this.Selector = string.Empty;
            this.ReplacementValue = string.Empty;
        }

        /// <summary>
        /// Selector and ReplacementValue are left unset here, but their getters still return empty
        /// strings for the null fields.
        /// </summary>
        public AutoFillElement(string labelText)
        {
            this.Mode = AutoFillMode.CssSelector;
            this.Name = labelText;
        }

        [JsonIgnore]
        public AutoFillMode Mode
        {
            get
            {
                return this.mode;
            }
            set
            {
                this.mode = value;
            }
        }

        /// <summary>
        /// Parsing ignores case; an unparseable or null value makes TryParse yield the enum's
        /// default value, which is stored without any error.
        /// </summary>
        [JsonProperty("Mode")]
        public string Mode_Json
        {
            get
            {
                var mode = this.Mode;
                return mode.ToString();
            }
            set
            {
                AutoFillMode mode;
                Enum.TryParse(value, true, out mode);
                this.Mode = mode;
            }
        }

        [JsonIgnore]
        public string Name
        {
            get
            {
                // Falls back to the selector when no explicit name is set, so an element that has
                // only a selector still shows something.
                return string.IsNullOrEmpty(this.name) ? this.Selector : this.name;
            }
            set
            {
                this.name = value == null ? string.Empty : value;
            }
        }

        /// <summary>
        /// Puts the explicit name and the selector into the label format; without a name, the
        /// localized hint text takes the name's place, and the selector fallback of Name is not
        /// used.
        /// </summary>
        [JsonIgnore]
        public string NameForUI
        {
            get
            {
                var label = this.name;

                var isLabelUsed = !string.IsNullOrEmpty(label);
                var hint = this.Selector;
                if (isLabelUsed)
                {
                    return string.Format(Localization.AutoFillElementLabel, label, hint);
                }

                return string.Format(Localization.AutoFillElementLabel, Localization.AutoFillElementHint, hint);
            }
        }

        /// <summary>
        /// The getter reads the raw field, so the selector fallback of Name never reaches the JSON;
        /// the setter goes through Name, which turns null into an empty string.
        /// </summary>
        [JsonProperty("Name")]
        public string Name_ForSerialization
        {
            get
            {
                return this.name;
            }
            set
            {
                this.Name = value;
            }
        }

        [JsonProperty]
        public string Selector
        {
            get
            {
                return this.selector == null ? string.Empty : this.selector;
            }
            set
            {
                this.selector = value == null ? string.Empty : value;
            }
        }

        [JsonProperty]
        public string ReplacementValue
        {
            get
            {
                return this.replacementValue == null ? string.Empty : this.replacementValue;
            }
            set
            {
                this.replacementValue = value == null ? string.Empty : value;
            }
        }

        [JsonProperty]
        public AutoFillResultStates Result
        {
            get
            {
                return this.result;
            }
            set
            {
                this.result = value;
            }
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.None);
        }

        public static AutoFillElement FromJson(string json)
        {
            return JsonConvert.DeserializeObject<AutoFillElement>(json);
        }

        /// <summary>
        /// Null or empty strings are skipped, so the list can be shorter than the array; a
        /// malformed entry makes deserialization throw, and a null array throws when Length is
        /// read.
        /// </summary>
        public static List<AutoFillElement> AutoFillElementListFromJsonStringArray(string[] elements)
        {
            var result = new List<AutoFillElement>();

            for (var i = 0; i < elements.Length; i++)
            {
                var element = elements[i];
                if (!string.IsNullOrEmpty(element))
                {
                    result.Add(AutoFillElement.FromJson(element));
                }
            }

            return result;
        }

        /// <summary>
        /// Null elements are dropped, so the returned array can be shorter than the input list.
        /// </summary>
        public static string[] AutoFillElementListToJsonStringArray(List<AutoFillElement> elements)
        {
            var result = new List<string>();

            foreach (var element in elements)
            {
                if (element != null)
                {
                    result.Add(element.ToJson());
                }
            }

            return result.ToArray();
        }

        public override string ToString()
        {
            return this.ToJson();
        }
    }
}
