namespace LorroFen.BrowserExtensions.Tests
{
    using System.Linq;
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
    }
}
