using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using Fennetor.IMAnalyzer.Messengers;
using Xunit;

namespace QQAnalyzer.Tests
{
    using TimePeriodOptions = Fennetor.IMAnalyzer.TimePeriodOptions;

    public class ExportHistoryTaskTests : IDisposable
    {
        private static readonly DateTime Recent = DateTime.Today.AddDays(-2).AddHours(9);

        private readonly TestFolder folder = new TestFolder();

        public void Dispose()
        {
            folder.Dispose();
        }

        /// <summary>
        /// Alice's Aim profile: Bob's two messages of January 2010, and Carol's one of two days ago.
        /// </summary>
        private static Profile AddHistory()
        {
            Profile profile = new Profile(MessengerType.Aim) { Uin = "alice" };
            History history = new History("alice");
            history.AddMessage(MessengerType.Aim, "alice", "bob", "Bob", "", "Bobby", false, "2010-01-01 10:00:00", "Hi <Alice>", false);
            history.AddMessage(MessengerType.Aim, "alice", "bob", "Bob", "", "Bobby", true, "2010-01-02 11:00:00", "Hello, \"Bob\"", false);
            history.AddMessage(MessengerType.Aim, "alice", "carol", "Carol", "", "", false, Recent.ToString("s"), "Bye", false);
            HistoryManager.Instance.AddHistory(profile, history);
            return profile;
        }

        private ExportHistoryOptions Options(TargetFormat format, TimePeriodOptions period = null, ChosenContactsOptions contacts = null, HistoryGenerationType files = HistoryGenerationType.SingleFile, int hours = 0, bool ascending = true)
        {
            return new ExportHistoryOptions(period, contacts, Encoding.UTF8, format, files, folder.Path, false, ascending, hours, "yyyy-MM-dd HH:mm");
        }

        /// <summary>
        /// Runs the export task and gives the text of the profile's file.
        /// </summary>
        private static string Export(Profile profile, ExportHistoryOptions options)
        {
            ExportHistoryTask task = new ExportHistoryTask(new List<KeyAbstraction> { profile }, options);
            Assert.True(task.IsTaskAllowed(profile));
            task.Run();
            Assert.Null(task.Error);
            return File.ReadAllText(Directory.GetFiles(options.TargetFolder, "Aim alice.*").Single());
        }

        private static string[] Lines(string text)
        {
            return text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        private string[] MessageLines(ExportHistoryOptions options)
        {
            return Lines(Export(AddHistory(), options)).Where(line => line.StartsWith("20")).ToArray();
        }

        [Fact]
        public void TextHasAProfileLineAContactLineAndAMessageLineEach()
        {
            string[] lines = Lines(Export(AddHistory(), Options(TargetFormat.Text)));

            Assert.Equal(new[] { "Aim alice", "Bobby (bob)", "2010-01-01 10:00 Bobby: Hi <Alice>", "2010-01-02 11:00 alice: Hello, \"Bob\"", "Carol (carol)", Recent.ToString("yyyy-MM-dd HH:mm") + " Carol: Bye" }, lines);
        }

        [Fact]
        public void XmlHoldsTheContactsAndTheirMessages()
        {
            XElement history = XDocument.Parse(Export(AddHistory(), Options(TargetFormat.Xml))).Root;
            XElement hi = history.Element("Contact").Element("Message");

            Assert.Equal("alice", (string)history.Attribute("Uin"));
            Assert.Equal(new[] { "Bobby", "Carol" }, history.Elements("Contact").Select(contact => (string)contact.Attribute("Name")));
            Assert.Equal(new[] { "Hi <Alice>", "in", "2010-01-01 10:00" }, new[] { hi.Value, (string)hi.Attribute("Direction"), (string)hi.Attribute("Time") });
        }

        [Fact]
        public void HtmlListsTheContactsWithLinksToTheirMessages()
        {
            string html = Export(AddHistory(), Options(TargetFormat.Html));

            Assert.Contains("<a href=\"#Aim%20alice%20bob.html\">Bobby</a> bob 2010-01-01 10:00 - 2010-01-02 11:00", html);
            Assert.Contains("<h2 id=\"Aim%20alice%20bob.html\">Bobby bob</h2>", html);
            Assert.Contains("<b>Received</b> 2010-01-01 10:00<br>\nHi &lt;Alice&gt;</p>", html);
            Assert.EndsWith("</html>\n", html);
        }

        [Fact]
        public void CsvHasAQuotedRowPerMessage()
        {
            string[] lines = Lines(Export(AddHistory(), Options(TargetFormat.Csv)));

            Assert.Equal("\"UIN or SN\",\"Date\",\"Direction\",\"Message\"", lines[0]);
            Assert.Equal("\"bob\",\"2010-01-02 11:00\",\"out\",\"Hello, \"\"Bob\"\"\"", lines[2]);
            Assert.Equal(4, lines.Length);
        }

        [Fact]
        public void Icq5ReadsBackAsAnIcq5HistoryFile()
        {
            string xml = Export(AddHistory(), Options(TargetFormat.Icq5, hours: 1));
            SingleIcq5HistoryFile file = (SingleIcq5HistoryFile)new XmlSerializer(typeof(SingleIcq5HistoryFile)).Deserialize(new StringReader(xml));

            Assert.Equal(new[] { "yes", "no", "yes" }, file.events.Select(e => e.incoming));
            Assert.Equal(new DateTime(2010, 1, 1, 11, 0, 0).ToUniversalTime(), new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(file.events[0].time));
            Assert.Equal("Hi <Alice>", file.events[0].text);
        }

        [Fact]
        public void TimePeriodTakesTheWholeLastDayOrTheLastWeeksOnly()
        {
            DateTime secondOfJanuary = new DateTime(2010, 1, 2);

            Assert.Equal(new[] { "2010-01-02 11:00 alice: Hello, \"Bob\"" }, MessageLines(Options(TargetFormat.Text, new TimePeriodOptions(TimePeriod.SelectedDates, secondOfJanuary, secondOfJanuary))));
            Assert.EndsWith("Carol: Bye", MessageLines(Options(TargetFormat.Text, new TimePeriodOptions(TimePeriod.LastWeek, DateTime.MinValue, DateTime.MinValue))).Single());
            Assert.Empty(MessageLines(Options(TargetFormat.Text, new TimePeriodOptions(TimePeriod.LastDay, DateTime.MinValue, DateTime.MinValue))));
        }

        [Fact]
        public void ChosenContactsAreTheSelectedOnesOrThoseWithHistoryInThePeriod()
        {
            Profile profile = AddHistory();
            ChosenContactsOptions carol = new ChosenContactsOptions { GenerationType = ContactsGenerationType.Selected, ChosenContacts = new List<Guid> { HistoryManager.Instance.ProfileContacts[profile.Guid][1].Guid } };
            ChosenContactsOptions withHistory = new ChosenContactsOptions { GenerationType = ContactsGenerationType.HavingHistory };

            Assert.DoesNotContain("bob", Export(profile, Options(TargetFormat.Text, contacts: carol)));
            Assert.DoesNotContain("bob", Export(profile, Options(TargetFormat.Text, new TimePeriodOptions(TimePeriod.LastWeek, DateTime.MinValue, DateTime.MinValue), withHistory)));
            Assert.Contains("bob", Export(profile, Options(TargetFormat.Text, contacts: withHistory)));
        }

        [Fact]
        public void SeparateFilesGiveAFilePerContactAndTheMainFileOfTheFormat()
        {
            Profile profile = AddHistory();
            XmlExporter xml = new XmlExporter();
            HtmlExporter html = new HtmlExporter();
            xml.Export(Options(TargetFormat.Xml, files: HistoryGenerationType.SeparateFiles), new List<KeyAbstraction> { profile }, new TaskLogger("test"));
            html.Export(Options(TargetFormat.Html, files: HistoryGenerationType.SeparateFiles), new List<KeyAbstraction> { profile }, new TaskLogger("test"));

            Assert.Equal(Path.Combine(folder.Path, "Aim alice bob.xml"), xml.MainGeneratedFile);
            Assert.Equal(2, XDocument.Load(xml.MainGeneratedFile).Root.Element("Contact").Elements("Message").Count());
            Assert.Equal("carol", (string)XDocument.Load(Path.Combine(folder.Path, "Aim alice carol.xml")).Root.Elements("Contact").Single().Attribute("Uin"));
            Assert.Equal(Path.Combine(folder.Path, "Aim alice.html"), html.MainGeneratedFile);
            Assert.Contains("<a href=\"Aim%20alice%20carol.html\">Carol</a>", File.ReadAllText(html.MainGeneratedFile));
            Assert.Contains("Bye", File.ReadAllText(Path.Combine(folder.Path, "Aim alice carol.html")));
        }

        [Fact]
        public void HoursAreAddedToTheTimesAndNewestComeFirstWhenAsked()
        {
            Assert.Equal(new[] { "2010-01-02 09:00 alice: Hello, \"Bob\"", "2010-01-01 08:00 Bobby: Hi <Alice>" }, MessageLines(Options(TargetFormat.Text, hours: -2, ascending: false)).Take(2));
        }

        [Fact]
        public void ExportDialogBringsBackTheLastChoicesAndGoReturnsThem()
        {
            LastOptionsStorage<ExportHistoryPersistentOptions>.Save(new ExportHistoryPersistentOptions { TargetFormat = 3, TargetEncoding = 1251, HistoryGenerationType = 1, TargetFolder = folder.Path, HoursToAdd = 3, TimeFormat = "HH:mm", TimePeriodOptions = new TimePeriodPersistentOptions { TimePeriod = 2 } });

            using (ExportHistoryForm form = new ExportHistoryForm(new List<KeyAbstraction> { AddHistory() }))
            {
                form.Show();
                form.AcceptButton.PerformClick();
                ExportHistoryOptions options = form.ExportHistoryOptions;

                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(new object[] { TargetFormat.Csv, 1251, HistoryGenerationType.SeparateFiles, folder.Path, 3, "HH:mm", TimePeriod.LastMonth, false }, new object[] { options.TargetFormat, options.TargetEncoding.CodePage, options.HistoryGenerationType, options.TargetFolder, options.HoursToAdd, options.TimeFormat, options.TimePeriodOptions.TimePeriod, options.SortAscending });
            }
        }
    }
}
