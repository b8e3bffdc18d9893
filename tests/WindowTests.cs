/*
 * Drives MainForm the way a user would and checks what it shows, what it writes to config.xml
 * beside the test binaries, and how it starts and stops the server. Each test shows the form,
 * finds controls by name, presses buttons through Press (which answers the dialogs they open), and
 * polls with Pump while the message loop keeps running. Tests that change config.xml go through
 * WithConfig, which restores the shipped text afterwards. Parallel runs are turned off for the
 * assembly, since these tests and ServerTests share config.xml, the global flags and listening
 * ports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using jalvaRia;
using telledorLib;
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
        /// <summary>
        /// Searches child controls at every depth and casts the first match; with no match, the [0]
        /// index throws and fails the test.
        /// </summary>
        internal static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Checks until before each round, so a condition that already holds returns true at once.
        /// Otherwise it runs DoEvents and sleeps 20 ms per round, giving up with false once the
        /// deadline passes, which is about 250 rounds for 5000 ms.
        /// </summary>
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

        /// <summary>
        /// The config.xml in the directory the tests run from, the file these tests edit and the
        /// form saves to.
        /// </summary>
        static readonly string ConfigPath = AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar + "config.xml";

        /// <summary>
        /// Runs body with config.xml edited as given, then puts the shipped file back.
        /// </summary>
        static void WithConfig(Func<string, string> edit, Action body)
        {
            // The shipped text is read before any change, so the finally block can write it back
            // even when body throws.
            string shipped = File.ReadAllText(ConfigPath);
            File.WriteAllText(ConfigPath, edit(shipped));
            try { body(); }
            finally { File.WriteAllText(ConfigPath, shipped); }
        }

        static MainForm Open(bool setup)
        {
            MainForm form = new MainForm(setup);
            form.Show();
            // Lets messages queued by Show run before the test inspects the form.
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Presses the button on its own tab, answering each MessageBox it opens with result;
        /// returns the captions of those boxes.
        /// </summary>
        static List<string> Press(MainForm form, string button, DialogResult result)
        {
            Button b = Find<Button>(form, button);
            Control page = b.Parent;
            // Walks up to the TabPage holding the button and selects it, so the button is on
            // screen when clicked.
            while (!(page is TabPage)) { page = page.Parent; }
            Find<TabControl>(form, "tabMain").SelectedTab = (TabPage)page;
            List<string> captions = new List<string>();
            using (System.Windows.Forms.Timer t = new System.Windows.Forms.Timer())
            {
                // The timer fires on the UI thread every 100 ms, including while a modal dialog
                // runs its own loop, so it can answer dialogs the click opens.
                t.Interval = 100;
                t.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        // Skipping forms whose DialogResult is already set records each dialog
                        // once, even if it is still open at the next tick.
                        if (f == form || f.DialogResult != DialogResult.None) { continue; }
                        captions.Add(f.Text);
                        f.DialogResult = result;
                    }
                };
                t.Start();
                // PerformClick returns only after the handler, and any dialog it shows, has
                // finished, so the timer is disposed after the last box.
                b.PerformClick();
            }
            return captions;
        }

        static void ClickLink(MainForm form, string name)
        {
            LinkLabel link = Find<LinkLabel>(form, name);
            // OnLinkClicked is protected, so it is invoked by reflection with the first link,
            // raising LinkClicked as a real click would.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }

        internal static InterfaceParam UpAdapter()
        {
            // First throws when no adapter is up with an IPv4 address, so tests that need one fail
            // instead of running without it.
            return NetworkLibs.GetNetworkInterfaceList().First(p => p.EnabledIPs() && p.IPAddressV4 != "");
        }

        static string Text(MainForm form, string label) { return Find<Label>(form, label).Text; }

        [Fact]
        public void StartReadsShippedConfigAndListsAdapters()
        {
            using (MainForm form = new MainForm(false))
            {
                form.Show();
                ListBox log = Find<ListBox>(form, "lbLog");
                Assert.True(Pump(() => log.Items.Count > 0, 5000));
                // The log gets its start line while the form comes up.
                Assert.Contains(log.Items.Cast<string>(), l => l.EndsWith(" 起動開始"));
                Assert.Equal(3, Find<TabControl>(form, "tabMain").TabPages.Count);
                Assert.True(Find<ListView>(form, "lvAdapters").Items.Count >= 1);
                // The shipped config listens on every adapter at port 26000, which the host label
                // shows as ANY:26000.
                Assert.True(Find<CheckBox>(form, "cbAllListen").Checked);
                Assert.Equal("26000", Find<MaskedTextBox>(form, "mtIPv4Port").Text);
                Assert.Equal("ANY:26000", Find<Label>(form, "lblHostSetting").Text);
            }
        }

        [Fact]
        public void SetupModeShowsOnlySettingsAndClosesOnClose()
        {
            MainForm form = Open(true);
            TabControl tabs = Find<TabControl>(form, "tabMain");
            // Setup mode keeps only the settings tab.
            Assert.Equal(new[] { "設定" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
            Assert.Equal("閉じる", Find<Button>(form, "btnCancel").Text);
            Assert.True(form.TopMost);
            Assert.Equal(FormStartPosition.CenterScreen, form.StartPosition);
            // Closing in setup mode opens no dialog and disposes the form.
            Assert.Empty(Press(form, "btnCancel", DialogResult.OK));
            Assert.True(WindowTests.Pump(() => form.IsDisposed, 3000));
        }

        [Fact]
        public void LoadSelectsTheSavedAdapterAndShutdownType()
        {
            InterfaceParam up = UpAdapter();
            // Each ShutdownParam value in the config is paired with the text the shutdown type box
            // should show for it.
            foreach (var pair in new[] { Tuple.Create("100", "休止"), Tuple.Create("101", "サスペンド") })
            {
                // Relies on the shipped config holding key="" and <ShutdownParam>8<; the
                // replacements store the adapter's MAC and the tested value.
                WithConfig(c => c.Replace("key=\"\"", "key=\"" + up.MACAddress + "\"").Replace("<ShutdownParam>8<", "<ShutdownParam>" + pair.Item1 + "<"), () =>
                {
                    using (MainForm form = Open(false))
                    {
                        ListView lv = Find<ListView>(form, "lvAdapters");
                        ListViewItem row = lv.Items.Cast<ListViewItem>().First(i => i.SubItems[2].Text == up.MACAddress);
                        // The first four columns: a marker, the adapter name, its MAC and its IPv4
                        // address.
                        Assert.Equal(new[] { "●", up.InterfaceName, up.MACAddress, up.IPAddressV4 }, row.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(4).Select(i => i.Text));
                        // The selection is checked only after the settings tab is shown and its
                        // messages have run.
                        Find<TabControl>(form, "tabMain").SelectedTab = Find<TabPage>(form, "tabNetworkConfig");
                        Application.DoEvents();
                        Assert.Equal(new[] { row }, lv.SelectedItems.Cast<ListViewItem>());
                        Assert.False(Find<CheckBox>(form, "cbAllListen").Checked);
                        Assert.True(lv.Enabled);
                        Assert.Equal(pair.Item2, Find<ComboBox>(form, "cbShutdownType").Text);
                        Assert.Equal(up.MACAddress + ":26000", Text(form, "lblHostSetting"));
                    }
                });
            }
        }

        [Fact]
        public void SaveChecksTheFormThenWritesConfig()
        {
            InterfaceParam up = UpAdapter();
            WithConfig(c => c, () =>
            {
                using (MainForm form = Open(false))
                {
                    string before = File.ReadAllText(ConfigPath);
                    // Turning off listen-all without choosing an adapter makes OK show an error
                    // dialog and leave the file as it was.
                    Find<CheckBox>(form, "cbAllListen").Checked = false;
                    Assert.Equal(new[] { "エラー" }, Press(form, "btnOK", DialogResult.OK));
                    Assert.Equal(before, File.ReadAllText(ConfigPath));

                    // An adapter, a port and 休止; the service step after saving ends quietly here.
                    Find<ListView>(form, "lvAdapters").Items.Cast<ListViewItem>().First(i => i.SubItems[2].Text == up.MACAddress).Selected = true;
                    Find<MaskedTextBox>(form, "mtIPv4Port").Text = "26005";
                    // Index 1 of the shutdown type box is saved as ShutdownParam 100, and index 2
                    // below as 101.
                    Find<ComboBox>(form, "cbShutdownType").SelectedIndex = 1;
                    // A valid form asks for confirmation, then writes the chosen MAC and port as
                    // the single IPv4 ServerInterface entry.
                    Assert.Equal(new[] { "確認" }, Press(form, "btnOK", DialogResult.OK));
                    AssertSaved("100", up.MACAddress, "26005");

                    // Every network and サスペンド.
                    Find<CheckBox>(form, "cbAllListen").Checked = true;
                    Find<ComboBox>(form, "cbShutdownType").SelectedIndex = 2;
                    Assert.Equal(new[] { "確認" }, Press(form, "btnOK", DialogResult.OK));
                    // With listen-all on, the saved key is empty.
                    AssertSaved("101", "", "26005");
                }
            });
        }

        /// <summary>
        /// Reads config.xml back and expects exactly one IPv4 ServerInterface, its key attribute
        /// holding the MAC and its value attribute the port.
        /// </summary>
        static void AssertSaved(string shutdownParam, string key, string port)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(ConfigPath);
            Assert.Equal(shutdownParam, doc.SelectSingleNode("/Setting/ServerConfig/ShutdownParam").InnerText);
            XmlNodeList list = doc.SelectNodes("/Setting/NetworkConfig/InterfaceListIPv4/ServerInterface");
            Assert.Equal(1, list.Count);
            Assert.Equal(key, list[0].Attributes["key"].Value);
            Assert.Equal(port, list[0].Attributes["value"].Value);
        }

        [Fact]
        public void ResetPutsListenAllAndDefaultPortsBackAndSavesNothing()
        {
            using (MainForm form = Open(false))
            {
                string before = File.ReadAllText(ConfigPath);
                Find<CheckBox>(form, "cbAllListen").Checked = false;
                Find<MaskedTextBox>(form, "mtIPv4Port").Text = "123";
                Find<MaskedTextBox>(form, "mtIPv6Port").Text = "456";
                // Cancel asks for confirmation first. Answering OK resets the listen-all box and
                // both ports to 26000, disables the adapter list, writes nothing and keeps the
                // form open.
                Assert.Equal(new[] { "警告" }, Press(form, "btnCancel", DialogResult.OK));
                Assert.True(Find<CheckBox>(form, "cbAllListen").Checked);
                Assert.False(Find<ListView>(form, "lvAdapters").Enabled);
                Assert.Equal("26000", Find<MaskedTextBox>(form, "mtIPv4Port").Text);
                Assert.Equal("26000", Find<MaskedTextBox>(form, "mtIPv6Port").Text);
                Assert.Equal(before, File.ReadAllText(ConfigPath));
                Assert.False(form.IsDisposed);
            }
        }

        [Fact]
        public void StartAndStopShowTheServerState()
        {
            // The server listens on 26000 here, so that port must be free on the machine.
            using (MainForm form = Open(false))
            {
                Assert.Equal("停止中", Text(form, "lblClientServiceStatus"));
                Press(form, "btnServiceStart", DialogResult.OK);
                try
                {
                    // Starting changes the client status label within 5 s, and the socket type and
                    // host labels then show the IPv4 listen-all setting.
                    Assert.True(Pump(() => Text(form, "lblClientServiceStatus") == "クライアント未接続", 5000));
                    Assert.Equal("TCP/IP(IP v4)", Text(form, "lblSocketType"));
                    Assert.Equal("ANY:26000", Text(form, "lblHostSetting"));
                    using (Socket c = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                    {
                        c.Connect(IPAddress.Loopback, 26000);
                        c.Send(ServerTests.Request);
                        // Sending a request switches the status to connected and fills the
                        // last-connection time, which begins with the current year followed by 年.
                        Assert.True(Pump(() => Text(form, "lblClientServiceStatus") == "クライアント接続中", 5000));
                        Assert.StartsWith(DateTime.Now.Year + "年", Text(form, "lblLastConnectDateTime"));
                    }
                }
                finally { Press(form, "btnServiceStop", DialogResult.OK); }
                // After Stop, the status returns to its first text and the last-connection time is
                // cleared.
                Assert.True(Pump(() => Text(form, "lblClientServiceStatus") == "停止中", 5000));
                Assert.Equal("", Text(form, "lblLastConnectDateTime"));
            }
        }

        [Fact]
        public void WithoutNoServiceModeStartGoesToTheMissingService()
        {
            // Without NoServiceMode true in the config, Start goes through the service path, which
            // fails here: the log records the failure and the client status stays stopped.
            WithConfig(c => c.Replace("<NoServiceMode>true</NoServiceMode>", ""), () =>
            {
                using (MainForm form = Open(false))
                {
                    ListBox log = Find<ListBox>(form, "lbLog");
                    Press(form, "btnServiceStart", DialogResult.OK);
                    Assert.Contains(log.Items.Cast<string>(), l => l.Contains(" 動作開始失敗："));
                    Assert.Equal("状態異常", Text(form, "lblServiceStatus"));
                    Assert.Equal("停止中", Text(form, "lblClientServiceStatus"));
                }
            });
        }

        [Fact]
        public void AboutShowsTheVersionAndSwitchesToTheLinks()
        {
            using (MainForm form = Open(false))
            {
                // The version label shows the assembly version.
                Assert.Equal("Version " + typeof(MainForm).Assembly.GetName().Version, Text(form, "lblVersion"));
                string[] about = { "lblModule", "lblVersion", "txtCopylight" };
                string[] links = { "lnkMelroraWWW", "lnkMelroraMail" };
                Find<TabControl>(form, "tabMain").SelectedTab = Find<TabPage>(form, "tabAbout");
                Application.DoEvents();
                // Each click on llContact swaps the about labels for the links, and the second
                // click swaps them back.
                ClickLink(form, "llContact");
                Assert.All(about, n => Assert.False(Find<Control>(form, n).Visible));
                Assert.All(links, n => Assert.True(Find<Control>(form, n).Visible));
                ClickLink(form, "llContact");
                Assert.All(about, n => Assert.True(Find<Control>(form, n).Visible));
                Assert.All(links, n => Assert.False(Find<Control>(form, n).Visible));
            }
        }
    }
}
