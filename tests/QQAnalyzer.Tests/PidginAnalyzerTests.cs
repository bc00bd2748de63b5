using System.Linq;
using Xunit;

namespace QQAnalyzer.Tests
{
    public class PidginAnalyzerTests
    {
        [Fact]
        public void ExtractsTextAndHtmlLogsOfAccountFoundInstalledAndInFolder()
        {
            using (TestFolder folder = new TestFolder())
            {
                folder.Write(".purple/logs/jabber/me@x.org/alice@x.org/2010-01-01.txt",
                    "Conversation with alice@x.org at 2010-01-01 10:00:00 on me@x.org (jabber)\n(10:00:05) Alice: Hi\n(10:01:00) me@x.org: Hello Alice\n");
                folder.Write(".purple/logs/jabber/me@x.org/bob@x.org/2010-01-02.html",
                    "<html><head><title>Conversation with bob@x.org at 2010-01-02 11:00:00 on me@x.org (jabber)</title></head><body>\n"
                    + "<font color=\"#A82F2F\"><font size=\"2\">(11:00:00)</font> <b>Bob:</b></font> Lunch?<br/>\n</body></html>");
                global::ImAnalyzer analyzer = SupportedIms.GetAnalyzer(MessengerType.Pidgin);

                History history = analyzer.GetHistory(analyzer.GetInstalledProfiles().Single());

                Contact alice = history.GetContactByUin("alice@x.org");
                Assert.Equal("Alice", alice.NickName);
                Assert.Equal(new[] { false, true }, alice.Messages.Select(m => m.Sent));
                Assert.Equal(new System.DateTime(2010, 1, 1, 10, 1, 0), alice.Messages[1].DateTime);
                Assert.Equal("Lunch?", history.GetContactByUin("bob@x.org").Messages.Single().Text);
                Assert.Equal("me@x.org", analyzer.SearchProfiles(folder.Path).Single().Profile.Uin);
            }
        }
    }
}
