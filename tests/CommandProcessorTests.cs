namespace LorroFen.BrowserExtensions.Tests
{
    using System;
    using System.Linq;
    using System.Text;
    using Newtonsoft.Json.Linq;
    using RoyalDocumentLibrary;
    using Xunit;

    public class CommandProcessorTests
    {
        [Fact]
        public void GetCredentialsListsDocumentsWithTheirCredentialsAndTheLockedOneLast()
        {
            var sample = new Sample();
            var processor = new BrowserPluginCommandProcessor(sample.Store);

            var reply = Sample.Execute(processor, Sample.Request(CommandType.GetCredentials));

            Assert.Equal((int)ResponseState.ResponseState_Success, (int)reply["State"]);
            var documents = Sample.Documents(reply);
            Assert.Equal(new[] { "Open", "Locked" }, documents.Select(d => (string)d["Name"]));
            Assert.Equal(new[] { true, false }, documents.Select(d => (bool)d["Unlocked"]));
            Assert.Equal(sample.Open.Id.ToString(), (string)documents[0]["ID"]);
            Assert.Equal(new[] { "Alpha", "Zeta" }, documents[0]["Credentials"].Select(c => (string)c["Name"]));
            Assert.Equal("Mail", (string)documents[0]["Credentials"][0]["ParentName"]);
            Assert.Equal("zed", (string)documents[0]["Credentials"][1]["UserName"]);
            Assert.Equal(new[] { "Hidden" }, documents[1]["Credentials"].Select(c => (string)c["Name"]));
        }

        [Fact]
        public void GetCredentialsLeavesOutApplicationAndEncryptionOnlyDocumentsAndTheRecycleBin()
        {
            var sample = new Sample();
            sample.Open.RecycleBin.Add(new RoyalCredential { Name = "Deleted" });
            sample.Store.Documents.Add(new RoyalDocument { Name = "Application", IsApplicationDocument = true });
            sample.Store.Documents.Add(new RoyalDocument { Name = "EncryptedOnly", EncryptionPassword = "key" });
            var processor = new BrowserPluginCommandProcessor(sample.Store);

            var documents = Sample.Documents(Sample.Execute(processor, Sample.Request(CommandType.GetCredentials)));

            Assert.Equal(new[] { "Open", "Locked" }, documents.Select(d => (string)d["Name"]));
            Assert.Equal(new[] { "Alpha", "Zeta" }, documents[0]["Credentials"].Select(c => (string)c["Name"]));
        }

        [Fact]
        public void SaveCredentialUnlocksADocumentOnlyWithItsPassword()
        {
            var sample = new Sample();
            var processor = new BrowserPluginCommandProcessor(sample.Store);

            var wrong = Sample.Execute(processor, Unlock(sample.Locked.Id, "wrong"));
            Assert.False((bool)wrong["ResponseData"]);
            Assert.False((bool)Sample.Documents(Sample.Execute(processor, Sample.Request(CommandType.GetCredentials)))[1]["Unlocked"]);

            var right = Sample.Execute(processor, Unlock(sample.Locked.Id, Sample.DocumentPassword));
            Assert.True((bool)right["ResponseData"]);
            var documents = Sample.Documents(Sample.Execute(processor, Sample.Request(CommandType.GetCredentials)));
            Assert.All(documents, d => Assert.True((bool)d["Unlocked"]));
            Assert.Equal(new[] { "Locked", "Open" }, documents.Select(d => (string)d["Name"]));
        }

        [Fact]
        public void SaveCredentialErrors()
        {
            var processor = new BrowserPluginCommandProcessor(new Sample().Store);

            var unknown = Sample.Execute(processor, Unlock(Guid.NewGuid(), "x"));
            Assert.Equal((int)ResponseState.ResponseState_Error, (int)unknown["State"]);
            Assert.Equal((int)ResponseErrorCode.ResponseErrorCode_InvalidObjectId, (int)unknown["ErrorCode"]);

            var missing = Sample.Execute(processor, Sample.Request(CommandType.SaveCredential, new { FolderId = Guid.NewGuid().ToString() }));
            Assert.Equal((int)ResponseState.ResponseState_Error, (int)missing["State"]);
            Assert.Equal("Command could not be processed!", (string)missing["ErrorMessage"]);
            Assert.Contains("ArgumentException", (string)missing["ErrorDetails"]);
            Assert.Contains("Password", (string)missing["ErrorDetails"]);
        }

        [Fact]
        public void GenerateCodeGivesTheCredentialOnlyFromAnUnlockedDocument()
        {
            var sample = new Sample();
            sample.Zeta.AutoFillMapping = new[] { new AutoFillElement { Selector = "#user", ReplacementValue = "$UserName$" }.ToJson() };
            var processor = new BrowserPluginCommandProcessor(sample.Store);

            var locked = Sample.Execute(processor, Code(sample.Hidden.Id));
            Assert.Equal((int)ResponseErrorCode.ResponseErrorCode_DocumentPasswordRequired, (int)locked["ErrorCode"]);

            var unknown = Sample.Execute(processor, Code(Guid.NewGuid()));
            Assert.Equal((int)ResponseErrorCode.ResponseErrorCode_InvalidObjectId, (int)unknown["ErrorCode"]);

            var reply = Sample.Execute(processor, Code(sample.Zeta.Id));
            Assert.Equal((int)ResponseState.ResponseState_Success, (int)reply["State"]);
            var credential = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String((string)reply["ResponseData"])));
            Assert.Equal("Zeta", (string)credential["Name"]);
            Assert.Equal("zed", (string)credential["UserName"]);
            Assert.Equal("https://zeta.example", (string)credential["URL"]);
            Assert.Equal(sample.Open.Id.ToString(), (string)credential["DocumentID"]);
            Assert.Equal("Open", (string)credential["DocumentName"]);
            var script = (string)credential["LoginInformation"]["AutoFillMapping"].Single();
            Assert.Contains("\"Selector\":\"#user\"", script);
            Assert.Contains("\"ReplacementValue\":\"zed\"", script);
        }

        [Fact]
        public void GenerateCodeWithEncryptionShiftsEachCharacterByTheDocumentId()
        {
            var sample = new Sample();
            var processor = new BrowserPluginCommandProcessor(sample.Store) { EnableEncryption = true };

            var data = (string)Sample.Execute(processor, Code(sample.Alpha.Id))["ResponseData"];

            Assert.StartsWith("enc:", data);
            var key = sample.Open.Id.ToString();
            var encoded = new string(data.Substring(4).Select((c, i) => (char)(c - key[i % key.Length])).ToArray());
            var credential = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(encoded)));
            Assert.Equal("Alpha", (string)credential["Name"]);
            Assert.Equal(key, (string)credential["DocumentID"]);
        }

        [Fact]
        public void WithoutPasswordCacheAnUnlockedDocumentIsLockedForTheNextCommand()
        {
            var sample = new Sample();
            var processor = new BrowserPluginCommandProcessor(sample.Store) { PasswordCacheExpiresAfterSeconds = 0 };

            Assert.True((bool)Sample.Execute(processor, Unlock(sample.Locked.Id, Sample.DocumentPassword))["ResponseData"]);

            var reply = Sample.Execute(processor, Code(sample.Hidden.Id));
            Assert.Equal((int)ResponseErrorCode.ResponseErrorCode_DocumentPasswordRequired, (int)reply["ErrorCode"]);
        }

        [Theory]
        [InlineData("not json")]
        [InlineData("{\"Arguments\":{}}")]
        public void MalformedRequestsAnswerAnError(string request)
        {
            var reply = Sample.Execute(new BrowserPluginCommandProcessor(new Sample().Store), request);

            Assert.Equal((int)ResponseState.ResponseState_Error, (int)reply["State"]);
            Assert.Equal("Command could not be processed!", (string)reply["ErrorMessage"]);
        }

        private static string Unlock(Guid documentId, string password)
        {
            return Sample.Request(CommandType.SaveCredential, new { FolderId = documentId.ToString(), Password = password });
        }

        private static string Code(Guid credentialId)
        {
            return Sample.Request(CommandType.GenerateCode, new { CredentialId = credentialId.ToString() });
        }
    }
}
