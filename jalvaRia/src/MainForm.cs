/*
 * Runs a settings and status window for a server that runs either as a Windows service or, when
 * config.xml sets NoServiceMode, inside this process. On load it lists the network adapters, reads
 * config.xml into ServerSetting and copies those values into the controls; the OK button writes
 * them back and offers to start or restart the service. A one-second timer calls StatusUpdate,
 * which chains four checks: the configured endpoint, the service state, the flags read through
 * each entry of gscs, and the last connection time. Notable changes go to a capped log list.
 * Constructed with setup true, the form becomes a bare settings dialog, and btnCancel's text is
 * later tested to know that mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.ServiceProcess;
using System.Diagnostics;
using alnoTix;
using System.Net.NetworkInformation;
using System.IO;


namespace jalvaRia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Lets the adapter refresh be queued onto the UI thread through BeginInvoke when the
        /// network change events fire on another thread.
        /// </summary>
        delegate void OnUpdateNetworkInterfaceList();
        /// <summary>
        /// Stays null until MainForm_Load has filled the list once, and
        /// NetworkChange_NetworkAddressChanged returns early while it is null.
        /// </summary>
        private event OnUpdateNetworkInterfaceList UpdateNetworkInterfaceList;

		/// <summary>
		/// The single settings object shared by loading, saving and the status display.
		/// LoadConfigParams fills it, btnOK_Click overwrites it, and NetworkStatusUpdate reads it
		/// on every tick.
		/// </summary>
		private telledorLib.ServerParams ServerSetting = new telledorLib.ServerParams();

		/// <summary>
		/// Holds one control with argument 1 in normal mode and none in setup mode. With the list
		/// empty, the loops in ConnectionStatusUpdate and LastConnectUpdate do nothing.
		/// </summary>
		private List<telledorLib.GlobalSharedServerCtrl> gscs = new List<telledorLib.GlobalSharedServerCtrl>();
		/// <summary>
		/// Filled from ProgramConfig/ModuleName in LoadConfigParams. Every ServiceController in
		/// this form is opened by this name.
		/// </summary>
		private string ServiceName = "";
        /// <summary>
        /// When true, the start and stop buttons drive ServerSystem in this process instead of the
        /// Windows service.
        /// </summary>
        private bool noServiceMode = false;

        public MainForm(bool setup)
		{
            InitializeComponent();
            
            // Setup mode keeps only the settings tab. The close text set on btnCancel is what
            // btnOK_Click and btnCancel_Click compare against to decide whether to close the form.
            if (setup)
            {
                // UI よけいなメニューが見えないように等。
                this.btnCancel.Text = "閉じる";
                this.tabMain.TabPages.Remove(this.tabStatus);
                this.tabMain.TabPages.Remove(this.tabAbout);
                this.TopMost = true;
                this.StartPosition = FormStartPosition.CenterScreen;

            }
            else
            {
                // Only normal mode gets a shared control, so only normal mode shows the connection
                // flags.
                gscs.Add(new telledorLib.GlobalSharedServerCtrl(1));
            }
        }


        #region 初期化処理

        //初期化処理
        private void MainForm_Load(object sender, EventArgs e)
		{
            // The adapter rows must exist before LoadConfigParams runs, because the selection loop
            // below matches the saved MAC against column 2 of those rows.
            UpdateNetworkInterface();
            this.UpdateNetworkInterfaceList = UpdateNetworkInterface;
			NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(NetworkChange_NetworkAddressChanged);
			NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);

			LoadConfigParams();

			// Maps the stored shutdown code to a combo index: 100 gives index 1 and 101 gives
			// index 2, and any other code gives index 0. btnOK_Click maps index 0 back to 8, so a
			// stored 5 would be saved as 8.
			switch (ServerSetting.ShutdownParam)
			{
				case 100:
					this.cbShutdownType.SelectedIndex = 1;
					break;
				case 101:
					this.cbShutdownType.SelectedIndex = 2;
					break;
				default:
					this.cbShutdownType.SelectedIndex = 0;
					break;
			}
			if (ServerSetting.EnabledIPv4)
			{
				mtIPv4Port.Text = ServerSetting.IPv4Port.ToString();
				// An empty MAC means listening on all adapters. Otherwise the first row whose MAC
				// matches is selected; if none matches, no row is selected and OK will refuse to
				// save until one is picked.
				if (ServerSetting.IPv4MAC == "")
				{
					cbAllListen.Checked = true;
				}
				else
				{
					cbAllListen.Checked = false;
					for (int i = 0; i < lvAdapters.Items.Count; i++)
					{
						if (lvAdapters.Items[i].SubItems[2].Text == ServerSetting.IPv4MAC)
						{
							lvAdapters.Items[i].Selected = true;
							break;
						}
					}
				}
			}
			// Runs once now so the labels are filled before the first timer tick.
			StatusUpdate();

            this.lblVersion.Text = "Version " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            AddLog("起動開始");
        }

		/// <summary>
        /// ネットワーク情報の更新
        /// </summary>
		private void UpdateNetworkInterface()
		{
            // Both boxes start disabled and are OR-ed per adapter below, so each ends enabled only
            // if at least one adapter supports that protocol. With no adapters, both stay
            // disabled.
            this.cbIPv4.Enabled = false;
            this.cbIPv6.Enabled = false;

            List<telledorLib.InterfaceParam> IPs = telledorLib.NetworkLibs.GetNetworkInterfaceList();

			lvAdapters.BeginUpdate();
			// Clearing the rows also drops the current selection, so a refresh caused by an
			// address change leaves no adapter selected.
			lvAdapters.Items.Clear();

			foreach (telledorLib.InterfaceParam p in IPs)
			{
				// Column 0 shows ● when the adapter reports enabled addresses and - otherwise. The
				// IPv6 text is added as a fifth subitem, which has no column header.
				ListViewItem item = new ListViewItem((p.EnabledIPs()) ? "●" : "-");
				item.SubItems.Add(p.InterfaceName);
				item.SubItems.Add(p.MACAddress);
				item.SubItems.Add(p.IPAddressV4);
				item.SubItems.Add(p.IPAddressV6);

				lvAdapters.Items.Add(item);

                this.cbIPv4.Enabled = p.SupportIPv4 || this.cbIPv4.Enabled;
                this.cbIPv6.Enabled = p.SupportIPv6 || this.cbIPv6.Enabled;
            }
			lvAdapters.EndUpdate();
        }

		/// <summary>
		/// NetworkChange_NetworkAvailabilityChanged
		/// </summary>
		void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
		{
			Console.WriteLine("NetworkChange_NetworkAvailabilityChanged " + e.ToString());
		}

		/// <summary>
		/// NetworkChange_NetworkAddressChanged
		/// </summary>
		void NetworkChange_NetworkAddressChanged(object sender, EventArgs e)
		{
            // ネットワーク情報取得一時対処
            if(this.UpdateNetworkInterfaceList == null) return;

			//delegate呼び出しは対処が必要 ケース３（コール元とコールフローが異なる）
			this.EndInvoke(this.BeginInvoke(UpdateNetworkInterfaceList));
		}

		/// <summary>
		/// cbAllListen_CheckedChanged
		/// </summary>
		private void cbAllListen_CheckedChanged(object sender, EventArgs e)
		{
			//ネットワークインターフェイスは、すべてのネットワークで待機中の場合使用不可。
			lvAdapters.Enabled = !cbAllListen.Checked;
		}

		/// <summary>
		/// 完了ボタン押下時
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			// Validation stops at the first problem and focuses the control concerned; nothing is
			// changed in ServerSetting until the confirmation box gets OK. Enter triggers this
			// handler as well, because btnOK is the form's AcceptButton.
			if (cbAllListen.Checked == false)
            {
				if (lvAdapters.SelectedItems.Count == 0)
				{
					MessageBox.Show("ネットワークアダプタが選択されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
					lvAdapters.Focus();
					return;
				}
			}
			// The hidden IPv4 box is checked in the designer, so this port check normally applies.
			// The IPv6 box starts unchecked and is only checked by btnCancel_Click.
			if (cbIPv4.Checked && mtIPv4Port.Text.Trim() == "")
			{
				MessageBox.Show("ポート番号 が入力されていません", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				mtIPv4Port.Focus();
				return;
			}
			if (cbIPv6.Checked && mtIPv6Port.Text.Trim() == "")
			{
				MessageBox.Show("ポート番号 が入力されていません", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				mtIPv6Port.Focus();
				return;
			}

			//コンフィグレーション情報取得
			if (MessageBox.Show("設定値を保存します。よろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
			{
				return;
			}

			if (cbIPv4.Checked)
			{
				// The mask allows only digits, at most five, so after the empty check the
				// conversion receives a value from 0 to 99999.
				int Port4 = Convert.ToInt32(mtIPv4Port.Text);
				if (cbAllListen.Checked)
				{
					ServerSetting.SetIPv4("", Port4);
				}
				else
				{
					// MultiSelect is off and the check above guarantees one selected row, so this
					// loop runs exactly once and stores the MAC from column 2.
					foreach (ListViewItem itm in lvAdapters.SelectedItems)
					{
						ServerSetting.SetIPv4(itm.SubItems[2].Text, Port4);
					}
				}
			}
			if (cbIPv6.Checked)
			{
				int Port6 = Convert.ToInt32(mtIPv6Port.Text);
				if (cbAllListen.Checked)
				{
					ServerSetting.SetIPv6("", Port6);
				}
				else
				{
					foreach (ListViewItem itm in lvAdapters.SelectedItems)
					{
						ServerSetting.SetIPv6(itm.SubItems[2].Text, Port6);
					}
				}
			}
			// The inverse of the mapping in MainForm_Load: index 1 gives 100, index 2 gives 101,
			// and anything else gives 8.
			switch (cbShutdownType.SelectedIndex)
			{
				case 1:
					ServerSetting.ShutdownParam = 100;
					break;
				case 2:
					ServerSetting.ShutdownParam = 101;
					break;
				default:
					ServerSetting.ShutdownParam = 8;
					break;
			}
			// The file is written before the service is stopped and started, so the restart
			// happens with the new values already on disk. If it can't be written, nothing more
			// happens.
			if (!SaveConfigParams())
			{
				return;
			}

			// An exception in this block, such as a missing service or a failed start, is logged.
			// The form still closes in setup mode and the config file stays saved.
			try
			{
                // ServiceController queries the service state only when Status is read, so a
                // missing service shows up as an exception on that line, which the catch below
                // logs.
                ServiceController sc = new ServiceController(ServiceName);

                if (sc.Status == ServiceControllerStatus.Running)
				{
					if (MessageBox.Show("サービスは稼働中です。設定値を反映させるために再起動しますか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
					{
						//再起動
						sc.Stop();
						// Blocks the UI thread until the service reports Stopped; Start would fail
						// if it were called while the service is still stopping.
						sc.WaitForStatus(ServiceControllerStatus.Stopped);

						sc.Start();
					}
				}
				else
				{
					if (MessageBox.Show("設定値が保存されました。サービスを稼働させますか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
					{
						//稼働開始できなかった場合は、次回起動時にエラーとなる
						sc.Start();

                        // Launches a companion executable from the program folder and disposes the
                        // returned Process object at once, without waiting for it.
                        Process.Start(AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar + "eSavingLocal.exe").Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				AddLog("動作開始失敗：" + ex.ToString());
			}

			// Only setup mode has this button text, so only the setup dialog closes after saving.
			if (this.btnCancel.Text == "閉じる")
			{
				this.Close();
			}
		}

		/// <summary>
		/// 初期ボタン押下時
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			// In setup mode this button only closes the form. It is also the form's CancelButton,
			// so Escape routes here too.
			if (this.btnCancel.Text == "閉じる")
			{
				this.Close();
				return;
			}

			if (MessageBox.Show("設定値をクリアします。よろしいですか？", "警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
			{
				return;
			}
			// Resets only the controls and saves nothing. The protocol boxes are re-checked only
			// when an adapter supports them, and both ports go back to 26000.
			cbAllListen.Checked = true;

			if (cbIPv4.Enabled)
            {
                cbIPv4.Checked = true;
            }
			if (cbIPv6.Enabled)
            {
                cbIPv6.Checked = true;
            }

            mtIPv4Port.Text = "26000";
            mtIPv6Port.Text = "26000";
        }

		/// <summary>
		/// 稼働開始ボタン押下
		/// </summary>
		private void btnServiceStart_Click(object sender, EventArgs e)
        {
			// In-process mode passes the current settings straight to ServerSystem, with no
			// service lookup and no log line.
			if (noServiceMode)
			{
				ServerSystem.Start(ServerSetting);
				return;
			}

            try
            {
                ServiceController sc = new ServiceController(ServiceName);
                sc.Start();

				AddLog("動作開始");

            }
            catch (Exception ex)
            {
				AddLog("動作開始失敗：" + ex.ToString());
            }
        }

        /// <summary>
        /// 稼働終了ボタン押下更新
        /// </summary>
        private void btnServiceStop_Click(object sender, EventArgs e)
		{
			if (noServiceMode)
			{
				ServerSystem.Stop();
				// The last connection time is cleared on stop in both modes.
				lblLastConnectDateTime.Text = "";
				return;
			}

            try
			{
				ServiceController sc = new ServiceController(ServiceName);
				sc.Stop();

				lblLastConnectDateTime.Text = "";
				AddLog("動作停止");
			}
			catch (Exception ex)
			{
				AddLog("動作停止失敗：" + ex.ToString());
			}
        }

		/// <summary>
		/// ステータス情報自動反映
		/// </summary>
		private void timerStatusCheck_Tick(object sender, EventArgs e)
		{
            StatusUpdate();
        }

		//ネットワーク関連の更新情報
		private bool NetworkStatusUpdate()
		{
			bool b = false;
			string sSocketType = "";
			// IPv4 wins when both are enabled. The host label reads, for example, ANY:26000 for
			// all adapters, or the MAC followed by the port.
			if (ServerSetting.EnabledIPv4)
			{
				sSocketType = "TCP/IP(IP v4)";
				lblHostSetting.Text = ((ServerSetting.IPv4MAC == "") ? "ANY" : ServerSetting.IPv4MAC) + ":" + ServerSetting.IPv4Port.ToString();
				b = true;
			}
			else if (ServerSetting.EnabledIPv6)
			{
				sSocketType = "TCP/IP(IP v6)";
				lblHostSetting.Text = ((ServerSetting.IPv6MAC == "") ? "ANY" : ServerSetting.IPv6MAC) + ":" + ServerSetting.IPv6Port.ToString();
				b = true;
			}
			else
			{
				sSocketType = "----------";
				lblHostSetting.Text = "----------";
			}

			// The socket type label and its log line change only when a type is known and differs
			// from the shown one, so turning both protocols off leaves the last type displayed.
			if (sSocketType != "----------" && lblSocketType.Text != sSocketType)
			{
				lblSocketType.Text = sSocketType;
				AddLog("接続種別：" + sSocketType);
			}

			return b;
		}

		//サービス状態
		private bool ServiceStatusUpdate(bool bPrevstatus)
		{
            // サーバサービス状態
            
            string sStatus = "";
			bool b = false;
			try
			{
                // Disposed each tick, so the service manager handle is not left open.
                using (ServiceController sc = new ServiceController(ServiceName))
                {
				    // Returns true only when the service reports Running. StatusUpdate passes that
				    // result to ConnectionStatusUpdate, which then resets all indicators when the
				    // service is down.
				    if (sc.Status == ServiceControllerStatus.Running)
				    {
					    pbServiceStatus.BackgroundImage = Properties.Resources.enabled;
					    sStatus = "稼働中";
					    b = true;
				    }
				    else
				    {
					    pbServiceStatus.BackgroundImage = Properties.Resources.disabled;
					    sStatus = "停止中";
				    }
                }
                this.cbServiceSetup.Enabled = true;

            }
			catch (Exception)
			{
				// Any lookup failure, such as an unknown service name, shows as an abnormal state
				// and disables the auto-start box.
				sStatus = "状態異常";
                this.cbServiceSetup.Enabled = false;
				pbServiceStatus.BackgroundImage = Properties.Resources.disabled;
			}
			
			if (this.lblServiceStatus.Text != sStatus)
			{
				this.lblServiceStatus.Text = sStatus;
				AddLog("サービス状態：" + sStatus);
			}

			return b;
		}

		//接続状態
		private bool ConnectionStatusUpdate(bool bPrevStatus)
		{
			string sStat = "";
			bool b = false;
            // In service mode with the service not running, all indicators are reset without
            // reading the shared flags. In in-process mode the flags are always read.
            if ((this.noServiceMode == false) && bPrevStatus == false)
            {
                this.pbServiceStatus.BackgroundImage = Properties.Resources.disabled;
                this.pbServiceStart.BackgroundImage = null;
                this.pbServiceRunning.BackgroundImage = null;
                this.pbServiceConnect.BackgroundImage = null;

                sStat = "停止中";
                if (sStat != this.lblClientServiceStatus.Text)
                {
                    this.lblClientServiceStatus.Text = sStat;
                    AddLog("通信状態：" + sStat);
                }
            }
            else
            {
			    foreach (telledorLib.GlobalSharedServerCtrl gsc in gscs)
			    {
				    // The flags are tested as a cascade, each only when the previous one is set.
				    // The first unset flag's icon shows disabled and later icons are blanked.
				    // Example: active and interface ready but not listening gives status on, start
				    // on, running disabled, connect blank.
				    if (gsc.Check(telledorLib.GlobalEvents.bServerActive))
				    {
						this.pbServiceStatus.BackgroundImage = Properties.Resources.enabled;

					    if (gsc.Check(telledorLib.GlobalEvents.bInterfaceReady))
					    {
							this.pbServiceStart.BackgroundImage = Properties.Resources.enabled;

                            if (gsc.Check(telledorLib.GlobalEvents.bServerListen))
                            {
                                this.pbServiceRunning.BackgroundImage = Properties.Resources.enabled;
                                if (gsc.Check(telledorLib.GlobalEvents.bConnectExist))
                                {
                                    this.pbServiceConnect.BackgroundImage = Properties.Resources.enabled;
                                    sStat = "クライアント接続中";
                                }
                                else
                                {
                                    this.pbServiceConnect.BackgroundImage = Properties.Resources.disabled;
                                    sStat = "クライアント未接続";
                                }
                            }
                            else
                            {
                                this.pbServiceRunning.BackgroundImage = Properties.Resources.disabled;
                                this.pbServiceConnect.BackgroundImage = null;
                                sStat = "ソケットサーバ非稼働";
                            }
                        }
					    else
					    {
						    pbServiceStart.BackgroundImage = Properties.Resources.disabled;
						    pbServiceRunning.BackgroundImage = null;
						    pbServiceConnect.BackgroundImage = null;
						    sStat = "異常停止中";
					    }
				    }
				    else
				    {
					    pbServiceStatus.BackgroundImage = Properties.Resources.disabled;
					    pbServiceStart.BackgroundImage = null;
					    pbServiceRunning.BackgroundImage = null;
					    pbServiceConnect.BackgroundImage = null;

					    sStat = "停止中";
				    }

				    if (sStat != lblClientServiceStatus.Text)
				    {
					    lblClientServiceStatus.Text = sStat;
					    AddLog("通信状態：" + sStat);
				    }
			    }
            }
			// b is never set here, so this returns false on every path.
			return b;
		}

		//稼働時間
		private bool LastConnectUpdate(bool bPrevStatus)
		{
			bool b = false;
			// While bConnectExist is set, this runs on every 1000 ms timer tick. The label then
			// tracks the current time and one log line is added per tick.
			foreach (telledorLib.GlobalSharedServerCtrl gsc in gscs)
			{
				if (gsc.Check(telledorLib.GlobalEvents.bConnectExist))
				{
					lblLastConnectDateTime.Text = DateTime.Now.ToString("yyyy年MM月dd日 HH時mm分ss秒");
					AddLog("最終接続時間：" + lblLastConnectDateTime.Text);
					b = true;
				}
			}
			return b;
		}

		//ステータス更新
		private void StatusUpdate()
		{
			// The order matters because each result feeds the next call; the service state decides
			// whether ConnectionStatusUpdate reads the shared flags.
			bool ret = NetworkStatusUpdate();
			ret = ServiceStatusUpdate(ret);
			ret = ConnectionStatusUpdate(ret);
			ret = LastConnectUpdate(ret);

		}
		#endregion

		#region 画面操作

		/// <summary>
		/// ログ追加
		/// </summary>
		private void AddLog(string msg)
		{
			// Timestamps carry minutes only. The loop trims the oldest entries so at most 1000
			// remain, and selecting the last item scrolls it into view.
			this.lbLog.Items.Add(DateTime.Now.ToString("yyyy/MM/dd HH:mm") + " " + msg);
			while (lbLog.Items.Count > 1000)
			{
				lbLog.Items.RemoveAt(0);
			}
			lbLog.SelectedIndex = lbLog.Items.Count - 1;
		}

		private void llContact_MouseMove(object sender, MouseEventArgs e)
		{
			// Set on every mouse move while over the link; MouseLeave restores the designer's dark
			// background and white text.
			llContact.BackColor = Color.FromArgb(255, 255, 102);
			llContact.LinkColor = Color.FromArgb(0, 19, 127);
		}

		private void llContact_MouseLeave(object sender, EventArgs e)
		{
			llContact.BackColor = Color.FromArgb(42, 45, 52);
			llContact.LinkColor = Color.FromArgb(255, 255, 255);
		}

		private void llContact_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (lnkMelroraWWW.Visible)
			{
				lblModule.Visible = true;
				lblVersion.Visible = true;
				txtCopylight.Visible = true;
				lnkMelroraWWW.Visible = false;
				lnkMelroraMail.Visible = false;
				return;
			}
			lblModule.Visible = false;
			lblVersion.Visible = false;
			txtCopylight.Visible = false;
			lnkMelroraWWW.Visible = true;
			lnkMelroraMail.Visible = true;
		}

		private void lnkMelroraWWW_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Opens the address through the shell's default handler. A failure is shown in a
				// message box rather than thrown.
				Process.Start("http://www.vendor.example/");
			}
			catch (Exception ex)
			{
				MessageBox.Show("URLを開けませんでした。 " + ex.ToString(), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void lnkMelroraMail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Process.Start("mailto:info@vendor.example");
			}
			catch (Exception ex)
			{
				MessageBox.Show("メールクライアントを開けませんでした。 " + ex.ToString(), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#endregion


        #region コンフィグ情報入出力

        /// <summary>
        /// コンフィグレーション読込み
        /// </summary>
        private void LoadConfigParams()
		{
			// Port values keyed by MAC, with an empty key meaning all adapters. Add throws on a
			// repeated key, and the catch below then skips everything after that point.
			Dictionary<string, int> dIPv4 = new Dictionary<string, int>();
			Dictionary<string, int> dIPv6 = new Dictionary<string, int>();

			try
			{
				XmlDocument xmlConfig = new XmlDocument();
				xmlConfig.Load(AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar
					+ "config.xml");

				// Each Try helper is given a default: 8, 30 and 4 for the numbers, false for
				// NoServiceMode and a fallback module name. Values read before an exception are
				// kept in ServerSetting.
				ServerSetting.ShutdownParam = telledorLib.HelperLibs.TryXMLNodeInt(xmlConfig, "/Setting/ServerConfig", "ShutdownParam", 8);
				ServerSetting.IntervalTime = telledorLib.HelperLibs.TryXMLNodeInt(xmlConfig, "/Setting/ServerConfig", "IntervalTime", 30);
				ServerSetting.MaxRetry = telledorLib.HelperLibs.TryXMLNodeInt(xmlConfig, "/Setting/ServerConfig", "MaxRetryCount", 4);
                this.noServiceMode = telledorLib.HelperLibs.TryXMLNodeBool(xmlConfig, "/Setting/UIConfig", "NoServiceMode", false);
				ServiceName = telledorLib.HelperLibs.TryXMLNodeString(xmlConfig, "/Setting/ProgramConfig", "ModuleName", "eSavingServer");
                
				XmlElement node = xmlConfig["Setting"]["NetworkConfig"];
				foreach (XmlNode Permission in node["InterfaceListIPv4"].ChildNodes)
				{
					dIPv4.Add(
						Permission.Attributes.GetNamedItem("key").InnerText, 
						Convert.ToInt32(Permission.Attributes.GetNamedItem("value").InnerText)
					);
				}
				foreach (XmlNode Permission in node["InterfaceListIPv6"].ChildNodes)
				{
					dIPv6.Add(
						Permission.Attributes.GetNamedItem("key").InnerText,
						Convert.ToInt32(Permission.Attributes.GetNamedItem("value").InnerText)
					);
				}

				// Only the first IPv4 entry is applied, because the loop breaks after one pass.
				// Without an entry, EnabledIPv4 depends on ServerSetting's own initial state.
				if (dIPv4.Count > 0)
				{
					//IPv4IFリスト分ループ
					foreach (String key in dIPv4.Keys)
					{
						ServerSetting.SetIPv4(key, dIPv4[key]);
						break;
					}
				}
			}
			catch (Exception e)
			{
				// A load failure is only written to the console; the form opens with whatever
				// values were set before it.
				Console.WriteLine(e);
			}
		}

		/// <summary>
		/// コンフィグレーション保存
		/// </summary>
		private bool SaveConfigParams()
		{
			// If config.xml is missing or malformed, or can't be written, nothing is saved, an
			// error box says so, and btnOK_Click stops there.
			try
			{
				XmlDocument xmlConfig = new XmlDocument();
				// The existing file is loaded and edited in place, so settings this form does not
				// touch, such as IntervalTime, are written back unchanged.
				xmlConfig.Load(AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar + "config.xml");

				XmlElement node;

				//ShutdownParam設定
				node = xmlConfig["Setting"]["ServerConfig"];
				node["ShutdownParam"].InnerText = ServerSetting.ShutdownParam.ToString();

				node = xmlConfig["Setting"]["NetworkConfig"];

				//IFノード削除
				while (node["InterfaceListIPv4"].HasChildNodes)
				{
					node["InterfaceListIPv4"].RemoveChild(node["InterfaceListIPv4"].FirstChild);
				}

				while (node["InterfaceListIPv6"].HasChildNodes)
				{
					node["InterfaceListIPv6"].RemoveChild(node["InterfaceListIPv6"].FirstChild);
				}

				if (ServerSetting.EnabledIPv4)
				{
					XmlElement Permission = xmlConfig.CreateElement("ServerInterface");

					XmlAttribute Value = xmlConfig.CreateAttribute("key");
					Value.Value = ServerSetting.IPv4MAC;
					Permission.Attributes.Append(Value);

					Value = xmlConfig.CreateAttribute("value");
					Value.Value = ServerSetting.IPv4Port.ToString();
					Permission.Attributes.Append(Value);

					node["InterfaceListIPv4"].PrependChild(Permission);
				}

				if (ServerSetting.EnabledIPv6)
				{
					XmlElement Permission = xmlConfig.CreateElement("ServerInterface");

					XmlAttribute Value = xmlConfig.CreateAttribute("key");
					Value.Value = ServerSetting.IPv6MAC;
					Permission.Attributes.Append(Value);

					Value = xmlConfig.CreateAttribute("value");
					Value.Value = ServerSetting.IPv6Port.ToString();
					Permission.Attributes.Append(Value);

					node["InterfaceListIPv6"].PrependChild(Permission);
				}

				// Saves to the same path it loaded from. A missing ShutdownParam or interface list
				// element raises an exception before this point, so the file is left untouched.
				xmlConfig.Save(AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar + "config.xml");
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				MessageBox.Show("設定値を保存できませんでした。 " + e.ToString(), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
        }
        #endregion

	}

}
