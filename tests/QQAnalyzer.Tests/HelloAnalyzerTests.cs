using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace QQAnalyzer.Tests
{
    public class HelloAnalyzerTests
    {
        /// <summary>
        /// Writes a chat log as Hello keeps it: AES with the SHA-256 of "id.nick.filmstrip" as key.
        /// </summary>
        private static void WriteChatLog(TestFolder folder, string nick, string id, string xml)
        {
            byte[] key;
            using (SHA256 hash = SHA256.Create())
            {
                key = hash.ComputeHash(Encoding.UTF8.GetBytes(id + "." + nick + ".filmstrip"));
            }
            byte[] iv = key.Take(16).ToArray();
            string file = folder.Write("Google/Hello/db/chatlog/" + nick + "." + id + ".chatlog", string.Empty);
            using (RijndaelManaged engine = new RijndaelManaged())
            using (CryptoStream stream = new CryptoStream(File.Create(file), engine.CreateEncryptor(key, iv), CryptoStreamMode.Write))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(xml);
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        [Fact]
        public void DecryptsChatLogsOfInstalledProfileAndOfProfileOpenedByHand()
        {
            using (TestFolder folder = new TestFolder())
            {
                WriteChatLog(folder, "alice", "101", "<conversation>"
                    + "<message timestamp=\"2010-01-01 10:00:00\" received=\"true\"><msgcontent>Hi</msgcontent></message>"
                    + "<message timestamp=\"2010-01-01 10:02:00\" received=\"false\"><msgcontent>Hello Alice</msgcontent></message>"
                    + "</conversation>");
                WriteChatLog(folder, "bob", "102", "<conversation>"
                    + "<message timestamp=\"2010-01-03 09:00:00\" received=\"true\"><msgcontent>Photo?</msgcontent></message>"
                    + "</conversation>");
                WriteChatLog(folder, "alice", "103", "<conversation>"
                    + "<message timestamp=\"2010-01-04 08:00:00\" received=\"true\"><msgcontent>Again</msgcontent></message>"
                    + "</conversation>");
                global::ImAnalyzer analyzer = SupportedIms.GetAnalyzer(MessengerType.Hello);

                History history = analyzer.GetHistory(analyzer.GetInstalledProfiles().Single());
                History opened = analyzer.GetHistory(analyzer.SearchProfiles(Path.Combine(folder.Path, "Google/Hello/db/chatlog")).First().Profile);

                Contact alice = history.GetContactByUin("alice");
                Assert.Equal(new[] { "Hi", "Hello Alice", "Again" }, alice.Messages.Select(m => m.Text));
                Assert.Equal(new[] { false, true, false }, alice.Messages.Select(m => m.Sent));
                Assert.Equal("Photo?", history.GetContactByUin("bob").Messages.Single().Text);
                Assert.Equal(history.Contacts.Values.Select(c => c.Uin + c.Messages.Count), opened.Contacts.Values.Select(c => c.Uin + c.Messages.Count));
            }
        }
    }
}
