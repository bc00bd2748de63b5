using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace QQAnalyzer.Tests
{
    public class SkypeChatSyncAnalyzerTests
    {
        /// <summary>
        /// Writes a chatsync file; in the text, \u00FE and \u00FF stand for the marker bytes 0xFE and 0xFF.
        /// </summary>
        private static void WriteChat(TestFolder folder, string name, string text)
        {
            File.WriteAllBytes(folder.Write("Skype/me.smith/chatsync/0a/" + name, string.Empty), Encoding.GetEncoding(28591).GetBytes(text));
        }

        [Fact]
        public void ReadsChatsOfChatsyncFolder()
        {
            using (TestFolder folder = new TestFolder())
            {
                WriteChat(folder, "chat1.dat", "\u00FEUme.smith alice\u00FFU\u00FED1262304000 1262307600\u00FFD"
                    + "\u00FEM17 1262304060\u00FETHi Alice\u00FFT\u00FFM\u00FEM18 1262304120\u00FETHello\u00FFT\u00FFM");
                WriteChat(folder, "chat2.dat", "\u00FEUme.smith bob\u00FFU\u00FED1262390400\u00FFD\u00FEM19 1262390400\u00FETLunch?\u00FFT\u00FFM");
                global::ImAnalyzer analyzer = SupportedIms.GetAnalyzer(MessengerType.SkypeChatSyncAnalyzer);
                Assert.Equal("me.smith", analyzer.SearchProfiles(folder.Path).Single().Profile.Uin);

                History history = analyzer.GetHistory(analyzer.GetInstalledProfiles().Single());

                Contact chat = history.GetContactByUin("chat1");
                Assert.Equal("me.smith, alice", chat.NickName);
                Assert.Contains("chat1.dat", chat.Messages[0].Text);
                Assert.Equal(new System.DateTime(2010, 1, 1), chat.Messages[0].DateTime.ToUniversalTime());
                Assert.Equal(new[] { "[User identification \"17\"] Hi Alice", "[User identification \"18\"] Hello" }, chat.Messages.Skip(1).Select(m => m.Text));
                Assert.Equal(new System.DateTime(2010, 1, 1, 0, 2, 0), chat.Messages[2].DateTime.ToUniversalTime());
                Assert.Equal("[User identification \"19\"] Lunch?", history.GetContactByUin("chat2").Messages[1].Text);
            }
        }
    }
}
