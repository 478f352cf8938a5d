/*
 * Starts a fresh main window through Ui.Start and checks what startup leaves behind: the four text
 * files in the RadLog folder, eleven tabs, and one SendMessage call whose text shows in the
 * message box and the status bar and is written to messagelog.txt.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace RadLog.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartCreatesItsFilesAndMessagesLandInWindowAndLog()
        {
            var form = Ui.Start();
            try
            {
                // Ui.Start deleted the RadLog folder first, so each file exists only if startup
                // created it. The file name is the assertion's message, so a failure names the
                // missing file.
                foreach (var f in new[] { "alertsandwarnings.txt", "coincidences.txt", "stationsynopsis.txt", "messagelog.txt" })
                    Assert.True(File.Exists(Path.Combine(Ui.LogPath, f)), f);
                Assert.Equal(11, Ui.Run(() => Ui.Get<TabControl>(form, "tabControl1").TabPages.Count));
                Ui.Call(form, "SendMessage", "hello from the test");
                Assert.Contains("hello from the test", Ui.Run(() => Ui.Get<RichTextBox>(form, "richTextBox2").Text));
                Assert.Equal("hello from the test", Ui.Run(() => Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel3").Text));
                Assert.Contains("hello from the test", File.ReadAllText(Path.Combine(Ui.LogPath, "messagelog.txt")));
            }
            finally { Ui.Close(form); }
        }
    }
}
