namespace LorroFen.BrowserExtensions.Tests
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Newtonsoft.Json;
    using RoyalDocumentLibrary;
    using RoyalDocumentLibrary.Utils;
    using Xunit;

    public class AutoFillTests
    {
        private static readonly string[] Login =
        {
            new AutoFillElement { Name = "User", Selector = "#user", ReplacementValue = "$UserName$" }.ToJson(),
            new AutoFillElement { Name = "Password", Selector = "#password", ReplacementValue = "$Password$" }.ToJson(),
            new AutoFillElement { Mode = AutoFillMode.Click, Selector = "#login" }.ToJson()
        };

        [Fact]
        public void ContentScriptForAWebConnectionJoinsTheScriptsAndTheCallWithTheLogin()
        {
            var connection = WebConnection(Login);

            var script = BrowserPluginUtils.GetAutoFillContentScriptForWebConnection(connection);
            var withoutJson = BrowserPluginUtils.GetAutoFillContentScriptForWebConnection(connection, false);

            var main = Resource("AutoFillMain.js").Replace("/*AutoFillExecution*/", string.Empty);
            var call = BrowserPluginUtils.GetAutoFillExecutionScriptForWebConnection(connection, false);
            Assert.Equal(Resource("AutoFillBase.js") + Resource("AutoFillJson.js") + Resource("AutoFillHelper.js") + main + call, script);
            Assert.Equal(Resource("AutoFillBase.js") + Resource("AutoFillHelper.js") + main + call, withoutJson);
            Assert.DoesNotContain("/*AutoFillExecution*/", script);
            Assert.StartsWith("AutoFill.run({\"AutoFillMapping\":[", call);
            Assert.Contains("\\\"ReplacementValue\\\":\\\"o'brien \\\\\\\"q\\\\\\\"\\\"", call);
            Assert.Contains("\\\"ReplacementValue\\\":\\\"p@ss\\\"", call);
        }

        [Fact]
        public void ScriptsAreDelayedOnlyForAPositiveDelay()
        {
            var connection = WebConnection(Login);
            connection.AutoFillDelay = 250;

            var delayed = BrowserPluginUtils.GetAutoFillExecutionScriptForWebConnection(connection, false);
            var given = BrowserPluginUtils.GetAutoFillContentScriptForWebConnection(connection, true, false, 0);
            var content = BrowserPluginUtils.GetAutoFillContentScriptForWebConnection(connection, true, false);

            Assert.StartsWith("window.setTimeout(function () { AutoFill.run(", delayed);
            Assert.EndsWith("}, 250);", delayed);
            Assert.EndsWith(delayed, content);
            Assert.EndsWith(BrowserPluginUtils.GetAutoFillExecutionScriptForWebConnection(connection, false, 0), given);
            Assert.DoesNotContain("setTimeout", given);
        }

        [Fact]
        public void LockdownReplacesThePasswordWithBulletsOnlyWhenEnforced()
        {
            var connection = WebConnection(Login);
            connection.Document.ResolverInstruction = TokenResolverInstruction.ApplyHidePropertiesLockdown;

            var hidden = BrowserPluginUtils.GetAutoFillExecutionScriptForWebConnection(connection, true);
            var shown = BrowserPluginUtils.GetAutoFillExecutionScriptForWebConnection(connection, false);

            Assert.DoesNotContain("p@ss", hidden);
            Assert.Contains("•", hidden);
            Assert.Contains("p@ss", shown);
        }

        [Fact]
        public void OldMappingsAreConvertedToSelectorElements()
        {
            var connection = WebConnection(null);
            connection.AutoFillMappings = new[] { "fill#user#$UserName$", "click#login#", "fill#only-two", "fill#wrong#place", "click#first#place", "" };

            var script = BrowserPluginUtils.GetAutoFillContentScriptForWebConnection(connection);

            var elements = AutoFillElement.AutoFillElementListFromJsonStringArray(connection.AutoFillElementsAsJson);
            Assert.Equal(new[] { "#user", "#login" }, elements.Select(e => e.Selector));
            Assert.All(elements, e => Assert.Equal(AutoFillMode.CssSelector, e.Mode));
            Assert.Equal(new[] { "$UserName$", string.Empty }, elements.Select(e => e.ReplacementValue));
            Assert.Contains("\\\"ReplacementValue\\\":\\\"o'brien \\\\\\\"q\\\\\\\"\\\"", script);

            var existing = WebConnection(Login);
            existing.AutoFillMappings = new[] { "fill#other#x", "click#other#" };
            BrowserPluginUtils.ConvertOldAutoFillMappings(existing);
            Assert.Equal(Login, existing.AutoFillElementsAsJson);

            Assert.Equal(new[] { "a", "b" }, BrowserPluginUtils.GetAutoFillMappingsWithoutEmptyMappings(new[] { "a", null, string.Empty, "b" }));
        }

        [Fact]
        public void TeamViewerScriptsCarryTheElementsLiteralValues()
        {
            var connection = new RoyalTeamViewerConnection { Name = "Remote" };
            var elements = new List<AutoFillElement> { new AutoFillElement { Selector = "#id", ReplacementValue = "123 456" }, null };

            var fromElements = BrowserPluginUtils.GetAutoFillContentScriptForTeamViewerConnection(connection, elements, false, false);
            var fromMappings = BrowserPluginUtils.GetAutoFillContentScriptForTeamViewerConnection(connection, new[] { elements[0].ToJson() }, false, false, 100);

            Assert.Contains("\\\"Selector\\\":\\\"#id\\\",\\\"ReplacementValue\\\":\\\"123 456\\\"", fromElements);
            Assert.Contains("\\\"Selector\\\":\\\"#id\\\",\\\"ReplacementValue\\\":\\\"123 456\\\"", fromMappings);
            Assert.EndsWith("}, 100);", fromMappings);
        }

        [Fact]
        public void ResultsAreReadInBothShapes()
        {
            var normal = AutoFillResult.FromJson("{\"AllFieldsFound\":true,\"AutoFillMappings\":[{\"Mode\":\"CssSelector\",\"Selector\":\"#user\",\"Result\":1}]}");
            var broken = AutoFillResult.FromJson("{\"AllFieldsFound\":false,\"AutoFillMappings\":\"[{\\\"Mode\\\":\\\"Name\\\",\\\"Selector\\\":\\\"user\\\",\\\"Result\\\":0}]\"}");

            Assert.True(normal.AllFieldsFound);
            Assert.Equal("#user", normal.AutoFillMappings.Single().Selector);
            Assert.False(broken.AllFieldsFound);
            Assert.Equal(AutoFillMode.Name, broken.AutoFillMappings.Single().Mode);
            Assert.Throws<JsonReaderException>(() => AutoFillResult.FromJson("not json"));
        }

        [Fact]
        public void SuccessNeedsAFoundSelectorOrNameMapping()
        {
            Assert.False(new AutoFillResult().Success);
            Assert.False(new AutoFillResult { AutoFillMappings = new AutoFillElement[0] }.Success);
            Assert.True(Result(Element(AutoFillMode.CssSelector, AutoFillResultStates.NotFound), Element(AutoFillMode.CssSelector, AutoFillResultStates.Found)).Success);
            Assert.True(Result(Element(AutoFillMode.Name, AutoFillResultStates.Found)).Success);
            Assert.False(Result(Element(AutoFillMode.CssSelector, AutoFillResultStates.NotFound), Element(AutoFillMode.CssSelector, AutoFillResultStates.NotFound)).Success);
        }

        [Fact]
        public void ElementsTravelAsJsonWithTheModeAsText()
        {
            var element = new AutoFillElement { Mode = AutoFillMode.Focus, Name = "Login", Selector = "#go", ReplacementValue = "v", Result = AutoFillResultStates.Found };

            var json = element.ToJson();
            var back = AutoFillElement.FromJson(json);

            Assert.Contains("\"Mode\":\"Focus\"", json);
            Assert.Equal(json, back.ToJson());
            Assert.Equal(AutoFillMode.ReplaceValue, AutoFillElement.FromJson("{\"Mode\":\"Unknown\",\"Selector\":\"#x\"}").Mode);
            Assert.Equal(2, AutoFillElement.AutoFillElementListFromJsonStringArray(new[] { json, null, string.Empty, json }).Count);
            Assert.Single(AutoFillElement.AutoFillElementListToJsonStringArray(new List<AutoFillElement> { null, element }));
            Assert.Equal("Login (#go)", element.NameForUI);
            Assert.Equal("no label (#go)", new AutoFillElement { Selector = "#go" }.NameForUI);
        }

        private static RoyalWebConnection WebConnection(string[] elements)
        {
            var document = new RoyalDocument { Name = "Web" };
            var credential = document.Add(new RoyalCredential { Name = "Login", UserName = "o'brien \"q\"", Password = "p@ss" });
            return document.Add(new RoyalWebConnection { Name = "Site", Credential = credential, AutoFillElementsAsJson = elements });
        }

        private static AutoFillElement Element(AutoFillMode mode, AutoFillResultStates result)
        {
            return new AutoFillElement { Mode = mode, Selector = "#x", Result = result };
        }

        private static AutoFillResult Result(params AutoFillElement[] elements)
        {
            return new AutoFillResult { AutoFillMappings = elements };
        }

        private static string Resource(string name)
        {
            using (var reader = new StreamReader(typeof(BrowserPluginUtils).Assembly.GetManifestResourceStream("LorroFen.BrowserExtensions." + name)))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
