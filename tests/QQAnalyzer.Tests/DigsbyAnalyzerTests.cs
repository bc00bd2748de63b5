using System.Linq;
using Xunit;

namespace QQAnalyzer.Tests
{
    public class DigsbyAnalyzerTests
    {
        private const string Line = "<div class=\"buddy message\" auto=\"false\" timestamp=\"{0}\"><span class=\"buddy\">{1}</span> <span class=\"msgcontent\">{2}</span></div>\n";

        [Fact]
        public void ExtractsContactsFromLogsUnderApplicationData()
        {
            using (TestFolder folder = new TestFolder())
            {
                folder.Write("Digsby Logs/alice_aim/aim/alice_aim/2010-01-01.html",
                    string.Format(Line, "2010-01-01 10:00:00", "Alice Smith:", "Hello there")
                    + string.Format(Line, "2010-01-01 10:01:00", "<Me Myself:", "I&#x27;m fine"));
                folder.Write("Digsby Logs/bob_icq/icq/bob_icq/2010-01-02.html",
                    string.Format(Line, "2010-01-02 11:00:00", "Bob Brown:", "Lunch?"));
                global::ImAnalyzer analyzer = SupportedIms.GetAnalyzer(MessengerType.Digsby);

                History history = analyzer.GetHistory(analyzer.GetInstalledProfiles().Single());

                Contact alice = history.GetContactByUin("alice");
                Assert.Equal("Smith", alice.LastName);
                Assert.Equal(new[] { false, true }, alice.Messages.Select(m => m.Sent));
                Assert.Equal("I'm fine", alice.Messages[1].Text);
                Assert.Equal(new System.DateTime(2010, 1, 1, 10, 1, 0), alice.Messages[1].DateTime);
                Assert.Equal("Lunch?", history.GetContactByUin("bob").Messages.Single().Text);
            }
        }
    }
}
