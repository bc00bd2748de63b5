using System.Linq;
using Xunit;

namespace QQAnalyzer.Tests
{
    public class Icq6AnalyzerTests
    {
        [Fact]
        public void ReadsRawTextRecordsOfMessagesDatabase()
        {
            using (TestFolder folder = new TestFolder())
            {
                folder.Write("ICQ/1001/Messages.mdb",
                    "2002\t0\t1262304000\tRawText\t<b>Hi</b> &amp; <img src=\"smile.gif\">\n"
                    + "2002\t1\t1262304060\tRawText\tTake <sendfile name=\"a.txt\">\n"
                    + "2002\t1\t1262304070\tStatus\tonline\n"
                    + "3003\t0\t1262390400\tRawText\t<receivefile name=\"b.jpg\">\n");
                global::ImAnalyzer analyzer = SupportedIms.GetAnalyzer(MessengerType.Icq6);
                Assert.Equal("1001", analyzer.SearchProfiles(folder.Path).Single().Profile.Uin);

                History history = analyzer.GetHistory(analyzer.GetInstalledProfiles().Single());

                Contact alice = history.GetContactByUin("2002");
                Assert.Equal(new[] { "Hi & [Image: smile.gif]", "Take [File sent: a.txt]" }, alice.Messages.Select(m => m.Text));
                Assert.Equal(new[] { false, true }, alice.Messages.Select(m => m.Sent));
                Assert.Equal(new System.DateTime(2010, 1, 1, 0, 1, 0), alice.Messages[1].DateTime.ToUniversalTime());
                Assert.Equal("[File received: b.jpg]", history.GetContactByUin("3003").Messages.Single().Text);
            }
        }
    }
}
