using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using jalvaRia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Drives MainForm as the program does: the form is shown, its controls are found by name and
    /// its buttons pressed, and the UI loop is pumped until a condition holds.
    /// </summary>
    public class WindowTests
    {
        internal static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        internal static bool Pump(Func<bool> until, int timeoutMs)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!until())
            {
                if (DateTime.Now > end) { return false; }
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        [Fact]
        public void StartReadsShippedConfigAndListsAdapters()
        {
            using (MainForm form = new MainForm(false))
            {
                form.Show();
                ListBox log = Find<ListBox>(form, "lbLog");
                Assert.True(Pump(() => log.Items.Count > 0, 5000));
                Assert.Contains(log.Items.Cast<string>(), l => l.EndsWith(" 起動開始"));
                Assert.Equal(3, Find<TabControl>(form, "tabMain").TabPages.Count);
                Assert.True(Find<ListView>(form, "lvAdapters").Items.Count >= 1);
                Assert.True(Find<CheckBox>(form, "cbAllListen").Checked);
                Assert.Equal("26000", Find<MaskedTextBox>(form, "mtIPv4Port").Text);
                Assert.Equal("ANY:26000", Find<Label>(form, "lblHostSetting").Text);
            }
        }
    }
}
