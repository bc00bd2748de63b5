using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

namespace QQAnalyzer.Tests
{
    public class ExtractHistoryTaskTests
    {
        [Fact]
        public void TaskManagerRunsExtractionAndHistoryManagerHoldsItsContacts()
        {
            using (TestFolder folder = new TestFolder())
            {
                folder.Write("Digsby Logs/alice_aim/aim/alice_aim/1.html",
                    "<div class=\"buddy message\" auto=\"false\" timestamp=\"2010-01-01 10:00:00\"><span class=\"buddy\">Alice Smith:</span> <span class=\"msgcontent\">Hi</span></div>\n");
                global::ImAnalyzer analyzer = SupportedIms.GetAnalyzer(MessengerType.Digsby);
                Profile profile = analyzer.GetInstalledProfiles().Single();
                ExtractHistoryTask task = new ExtractHistoryTask(analyzer, profile);
                List<int> progress = new List<int>();
                ManualResetEvent completed = new ManualResetEvent(false);
                OnProgress onProgress = (name, percents) => progress.Add(percents);
                OnTaskCompleted onCompleted = () => completed.Set();
                TaskManager.Instance.Progress += onProgress;
                TaskManager.Instance.TaskCompleted += onCompleted;
                try
                {
                    TaskManager.Instance.RegisterTask(task);

                    Assert.True(completed.WaitOne(10000));
                }
                finally
                {
                    TaskManager.Instance.Progress -= onProgress;
                    TaskManager.Instance.TaskCompleted -= onCompleted;
                }

                Assert.Null(task.Error);
                Assert.Equal(100, progress.Last());
                Contact alice = HistoryManager.Instance.ProfileContacts[profile.Guid].Single();
                Assert.Equal("Hi", HistoryManager.Instance.ContactHistory[alice.Guid].Single().Text);
                Assert.Contains("Task 'Extract chat history' finished.", System.IO.File.ReadAllText(task.LogFile));
            }
        }
    }
}
