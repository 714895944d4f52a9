/*
 * Exercises Form1 through reflection on its private controls and handlers, as a user would:
 * helpers type into text boxes, tick check boxes, press buttons, and read back the log and the
 * task list rows. xUnit builds a new class instance for every test, so each test gets a fresh form
 * in its own empty working directory, where saved configuration and exported files land. Modal
 * file dialogs and message boxes are answered by a WinForms timer that ticks inside their modal
 * loop. Network checks target local TcpListeners on ephemeral ports, while a port released right
 * after binding serves as a closed one. Parallel runs are turned off because the tests change the
 * process-wide current directory and open windows.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MimeKit;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IpPortChecker.Tests
{
    /// <summary>
    /// Drives Form1 as Program.Main builds it, one feature a test, in a new working directory each.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// A GUID in "N" form keeps the folder name unique per test instance.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "IpPortChecker." + Guid.NewGuid().ToString("N"));
        private readonly Form1 form;
        /// <summary>
        /// Text of the most recent message box closed by ClickThroughDialogs; it stays null until
        /// one has been seen.
        /// </summary>
        private string dialogText;

        public Form1Tests()
        {
            Directory.CreateDirectory(folder);
            // Set before the form is built, so the configuration lookup the tests expect at
            // start-up looks in this empty folder.
            Directory.SetCurrentDirectory(folder);
            form = new Form1();
            // Show raises the form's Load event and creates its control handles, as a running
            // application would.
            form.Show();
        }

        public void Dispose()
        {
            form.Close();
            // The folder is left before it is deleted, because Windows refuses to delete a
            // process's current directory.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Reads a private instance field by name, from the test's form unless another form is
        /// passed; a misspelled name yields a null FieldInfo and a NullReferenceException.
        /// </summary>
        private T Get<T>(string name, Form1 target = null) =>
            (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target ?? form);

        private void Click(string button) => Get<Button>(button).PerformClick();

        private void Type(string textBox, string text) => Get<TextBox>(textBox).Text = text;

        private void Check(string checkBox, bool value) => Get<CheckBox>(checkBox).Checked = value;

        /// <summary>
        /// Any exception thrown by the invoked handler comes back wrapped in a
        /// TargetInvocationException.
        /// </summary>
        private void Call(string method, params object[] args) =>
            typeof(Form1).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);

        private void DoubleClickRow(int index)
        {
            // A real double-click can't be synthesised, so the row is selected first and the
            // handler is then called directly.
            Get<ListBox>("lstIpPorts").SelectedIndex = index;
            Call("lstIpPorts_DoubleClick", null, EventArgs.Empty);
        }

        private string Log => Get<RichTextBox>("rtbLog").Text;

        private string[] Rows => Get<ListBox>("lstIpPorts").Items.Cast<object>().Select(item => item.ToString()).ToArray();

        private void AddTask(string ip, int port, string backupIp = null, int backupPort = 0, bool enabled = true)
        {
            // Every field is set on each call, including unticking backup, so state left from an
            // earlier task cannot leak into this one; the timeouts 1 and 2 reappear in the
            // expected rows and exported lines.
            Check("chkTaskEnabled", enabled);
            Type("txtIp", ip);
            Type("txtPort", port.ToString());
            Type("txtTimeout", "1");
            Check("chkEnableBackup", backupIp != null);
            if (backupIp != null)
            {
                Type("txtBackupIp", backupIp);
                Type("txtBackupPort", backupPort.ToString());
                Type("txtBackupTimeout", "2");
            }
            Click("btnAdd");
        }

        /// <summary>
        /// Presses a button whose handler opens modal windows: a timer inside their loop types the
        /// path into a file dialog and opens or saves it, and closes a message box, keeping its text.
        /// </summary>
        private void ClickThroughDialogs(string button, string path)
        {
            // The timer ticks on the UI thread's message loop, which the modal dialog keeps
            // running, so ticks fire while Click is still blocked; disposing it afterwards stops
            // it.
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    // A copy is taken because closing a form changes OpenForms while it is being
                    // enumerated.
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        // These are internal type and field names of the WinForms implementation
                        // the tests run on.
                        if (open.GetType().Name == "MessageBoxForm")
                        {
                            dialogText = (string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open);
                            open.Close();
                        }
                        else if (open.GetType().Name == "DialogForm")
                        {
                            // The file name box is the plain ComboBox nearest in height to the
                            // "File name:" label; the exact type check leaves out any ComboBox
                            // subclasses.
                            var label = open.Controls.OfType<Label>().First(l => l.Text == "File name:");
                            open.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox))
                                .OrderBy(c => Math.Abs(c.Top - label.Top)).First().Text = path;
                            // "Open" or "Save", depending on whether the handler opened an open
                            // dialog or a save dialog.
                            open.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
                        }
                    }
                };
                timer.Start();
                // Returns only after the handler finishes, that is, once every dialog it opened
                // has been answered.
                Click(button);
            }
        }

        private static TcpListener Listen(string ip, int port)
        {
            // Port 0 lets the operating system choose a free port, which is then read back from
            // LocalEndpoint.
            var listener = new TcpListener(IPAddress.Parse(ip), port);
            listener.Start();
            return listener;
        }

        private static int FreePort()
        {
            // The returned port had no listener a moment earlier, so the tests treat connections
            // to it as refused.
            var listener = Listen("127.0.0.1", 0);
            listener.Stop();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        private static void Pump(int milliseconds)
        {
            // Keeps the message loop running for the given time, so WinForms timers can tick while
            // the test waits.
            var until = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Counts non-overlapping occurrences: "a开始检测b开始检测" splits into three pieces, giving 2.
        /// </summary>
        private static int Count(string text, string part) => text.Split(new[] { part }, StringSplitOptions.None).Length - 1;

        [Fact]
        public void StartOpensTheWindowWithItsIconAndAsksForAConfigWhenThereIsNone()
        {
            Assert.Equal("服务器IP监控 V1.1.2", form.Text);
            Assert.NotNull(form.Icon);
            Assert.Contains("配置文件不存在，请先保存配置。", Log);
        }

        [Fact]
        public void AddTakesATaskWithItsBackupAndRefusesEmptyOrNonIntegerFields()
        {
            // The port is left empty here; the next step uses "8o", with a letter o, so that the
            // integer parse fails.
            Type("txtIp", "127.0.0.1");
            Type("txtTimeout", "1");
            Click("btnAdd");
            Assert.Contains("请输入IP地址、端口和超时时间。", Log);
            Type("txtPort", "8o");
            Click("btnAdd");
            Assert.Contains("端口必须是整数。", Log);
            Assert.Empty(Rows);

            AddTask("127.0.0.1", 80, "127.0.0.2", 81, enabled: false);
            // A disabled task is shown with ×, and its backup appears as a suffix; the input
            // fields are cleared after a successful add.
            Assert.Equal(new[] { "[×] 127.0.0.1:80 (Timeout: 1s) [Backup: 127.0.0.2:81 (Timeout: 2s)]" }, Rows);
            Assert.Equal("", Get<TextBox>("txtIp").Text);
        }

        [Fact]
        public void BackupCheckboxEnablesAndDisablesTheBackupFields()
        {
            Assert.False(Get<TextBox>("txtBackupIp").Enabled);
            Check("chkEnableBackup", true);
            Assert.True(Get<TextBox>("txtBackupIp").Enabled && Get<TextBox>("txtBackupPort").Enabled && Get<TextBox>("txtBackupTimeout").Enabled);
            Check("chkEnableBackup", false);
            Assert.False(Get<TextBox>("txtBackupPort").Enabled);
        }

        [Fact]
        public void EditWritesTheDoubleClickedTaskBackIntoItsOwnRow()
        {
            AddTask("127.0.0.1", 81);
            AddTask("127.0.0.2", 82);
            AddTask("127.0.0.3", 83);
            // The double-click loads row 0 into the fields and disables Add while the edit is
            // open.
            DoubleClickRow(0);
            Assert.Equal("81", Get<TextBox>("txtPort").Text);
            Assert.False(Get<Button>("btnAdd").Enabled);

            // The selection moves to row 2, yet the edit is expected to rewrite row 0, the
            // double-clicked one.
            Get<ListBox>("lstIpPorts").SelectedIndex = 2;
            Type("txtPort", "71");
            Click("btnEdit");
            Assert.Equal(new[] { "[✓] 127.0.0.1:71 (Timeout: 1s)", "[✓] 127.0.0.2:82 (Timeout: 1s)", "[✓] 127.0.0.3:83 (Timeout: 1s)" }, Rows);
            Assert.True(Get<Button>("btnAdd").Enabled);
        }

        [Fact]
        public void DeleteRemovesTheSelectedTaskAndEndsAnEdit()
        {
            Click("btnDelete");
            Assert.Contains("请先选择一个条目。", Log);

            AddTask("127.0.0.1", 81);
            AddTask("127.0.0.2", 82);
            // Deleting the row being edited ends the edit, so Add works again and the count
            // returns to two.
            DoubleClickRow(0);
            Click("btnDelete");
            Assert.Equal(new[] { "[✓] 127.0.0.2:82 (Timeout: 1s)" }, Rows);

            AddTask("127.0.0.3", 83);
            Assert.Equal(2, Rows.Length);
        }

        [Fact]
        public void ImportReadsBothLineFormatsAndCountsBadLines()
        {
            string file = Path.Combine(folder, "tasks.txt");
            // The comment line and the blank line are neither imported nor counted; the lines with
            // a missing timeout and a non-integer port are the two failures; a line with no
            // leading 0/1 flag is imported as enabled.
            File.WriteAllLines(file, new[]
            {
                "# 注释", "", "1:127.0.0.1:81:5:127.0.0.9:91:6", "0:127.0.0.2:82:5", "127.0.0.3:83:5",
                "127.0.0.4:443:5:127.0.0.8:444:6", "127.0.0.5:84", "127.0.0.6:abc:5"
            });
            ClickThroughDialogs("btnImport", file);
            Assert.Equal(new[]
            {
                "[✓] 127.0.0.1:81 (Timeout: 5s) [Backup: 127.0.0.9:91 (Timeout: 6s)]",
                "[×] 127.0.0.2:82 (Timeout: 5s)",
                "[✓] 127.0.0.3:83 (Timeout: 5s)",
                "[✓] 127.0.0.4:443 (Timeout: 5s) [Backup: 127.0.0.8:444 (Timeout: 6s)]"
            }, Rows);
            Assert.Equal("导入完成\n成功: 4条\n失败: 2条", dialogText);
            Assert.Contains("成功从文件导入任务: " + file, Log);
        }

        [Fact]
        public void ExportWritesTheHeaderAndOneLineATask()
        {
            AddTask("127.0.0.1", 81, "127.0.0.9", 91);
            AddTask("127.0.0.2", 82, enabled: false);
            string file = Path.Combine(folder, "out.txt");
            ClickThroughDialogs("btnExportTxt", file);
            string[] lines = File.ReadAllLines(file);
            // The export starts with four '#' header lines.
            Assert.Equal(4, lines.TakeWhile(line => line.StartsWith("#")).Count());
            // Each line is enabled:ip:port:timeout, followed by backupIp:backupPort:backupTimeout
            // when the task has a backup.
            Assert.Equal(new[] { "1:127.0.0.1:81:1:127.0.0.9:91:2", "0:127.0.0.2:82:1" }, lines.Skip(4));
            Assert.Equal("成功导出 2 条任务", dialogText);
        }

        [Fact]
        public void SavedConfigIsLoadedByTheButtonAndAtStart()
        {
            Type("txtSmtpServer", "127.0.0.1");
            Type("txtSmtpPort", "2525");
            Check("chkEmailMonitor", true);
            Type("txtInterval", "30");
            Type("txtFailureThreshold", "3");
            Type("txtMaxLogEntries", "50");
            Click("btnSetMaxLogEntries");
            AddTask("127.0.0.1", 81, "127.0.0.9", 91);
            AddTask("127.0.0.2", 82, enabled: false);
            Click("btnSaveConfig");
            Assert.Contains("配置已保存！", Log);

            // The list is emptied so that the rows counted next can only come from loading the
            // saved file.
            Get<ListBox>("lstIpPorts").Items.Clear();
            Click("btnLoadConfig");
            Assert.Equal(2, Rows.Length);

            string[] rows = Rows;
            // A second form built in the same folder is expected to load the saved configuration
            // at start.
            using (var started = new Form1())
            {
                started.Show();
                Assert.Equal(rows, Get<ListBox>("lstIpPorts", started).Items.Cast<object>().Select(item => item.ToString()));
                Assert.Equal("2525", Get<TextBox>("txtSmtpPort", started).Text);
                Assert.True(Get<CheckBox>("chkEmailMonitor", started).Checked);
                Assert.Equal("3", Get<TextBox>("txtFailureThreshold", started).Text);
                Assert.Equal("50", Get<TextBox>("txtMaxLogEntries", started).Text);
                Assert.Contains("配置已加载！", Get<RichTextBox>("rtbLog", started).Text);
            }
        }

        [Fact]
        public void LogKeepsAtMostItsSizeWithEachMessageOnItsOwnLine()
        {
            Type("txtMaxLogEntries", "0");
            Click("btnSetMaxLogEntries");
            Assert.Contains("请输入有效的最大条目数（大于0的整数）。", Log);

            Type("txtMaxLogEntries", "4");
            Click("btnSetMaxLogEntries");
            for (int i = 0; i < 6; i++)
                Call("AddLog", "m" + i);
            // With a limit of 4, six messages leave the last three plus the empty string after the
            // final newline.
            Assert.Equal(new[] { "m3", "m4", "m5", "" }, Get<RichTextBox>("rtbLog").Lines);
        }

        [Fact]
        public void CheckRoundSwitchesToTheBackupAtTheThresholdAndBackWhenThePrimaryAnswers()
        {
            var up = Listen("127.0.0.1", 0);
            int port = ((IPEndPoint)up.LocalEndpoint).Port;
            int closed = FreePort();
            Type("txtFailureThreshold", "2");
            AddTask("127.0.0.1", port);
            AddTask("127.0.0.2", port, "127.0.0.1", port);
            AddTask("127.0.0.3", port, enabled: false);
            // The tasks cover four cases: primary up, primary down with a backup up, disabled, and
            // a closed primary.
            AddTask("127.0.0.1", closed, "127.0.0.4", port);

            // First round: each failing primary reaches one failure, below the threshold of 2.
            Click("btnStart");
            Assert.Contains($"主服务器检测成功: 127.0.0.1:{port}", Log);
            Assert.Contains($"主服务器检测失败: 127.0.0.2:{port}", Log);
            Assert.Contains($"127.0.0.2:{port} 的Port连续失败次数已增加至: 1", Log);
            Assert.DoesNotContain("127.0.0.3", Log);

            // The task on the same IP as the one that answers counts its own failures.
            Click("btnStart");
            // The second round brings both failing tasks to the threshold, so both move to their
            // backups.
            Assert.Contains($"切换到备用服务器: 127.0.0.1:{port}", Log);
            Assert.Contains($"切换到备用服务器: 127.0.0.4:{port}", Log);

            Click("btnStart");
            Assert.Contains($"备用服务器检测成功: 127.0.0.1:{port}", Log);
            Assert.DoesNotContain("主服务器已恢复", Log);

            // Deleting it clears its backup flag, so added again it starts on its primary.
            Get<ListBox>("lstIpPorts").SelectedIndex = 3;
            Click("btnDelete");
            AddTask("127.0.0.1", closed, "127.0.0.4", port);

            var primary = Listen("127.0.0.2", port);
            Click("btnStart");
            Assert.Contains($"主服务器已恢复: 127.0.0.2:{port}，已切换回主服务器", Log);
            // The re-added task's latest primary entry must come after the last backup entry.
            Assert.True(Log.LastIndexOf($"主服务器 127.0.0.1:{closed}") > Log.LastIndexOf("备用服务器 127.0.0.4"));
            primary.Stop();
            up.Stop();
        }

        [Fact]
        public void CheckRoundWarnsWhenBothAreDownAndLogsABadThresholdForThatTaskOnly()
        {
            int closed = FreePort();
            // With a threshold of 1 and both addresses closed, two rounds are enough to log that
            // both servers are down.
            Type("txtFailureThreshold", "1");
            AddTask("127.0.0.4", closed, "127.0.0.5", closed);
            Click("btnStart");
            Click("btnStart");
            Assert.Contains("主备服务器均不可用", Log);

            var up = Listen("127.0.0.1", 0);
            AddTask("127.0.0.1", ((IPEndPoint)up.LocalEndpoint).Port);
            // Given the invalid threshold, the test expects an error entry for the failing task,
            // followed later by a success for the new task, so the round carries on.
            Type("txtFailureThreshold", "x");
            Click("btnStart");
            int error = Log.LastIndexOf("处理条目时发生错误: [✓] 127.0.0.4");
            Assert.True(error >= 0 && Log.LastIndexOf("主服务器检测成功: 127.0.0.1") > error);
            up.Stop();
        }

        [Fact]
        public void AutoCheckRepeatsTheRoundUntilStop()
        {
            Check("chkAutoPing", true);
            Type("txtInterval", "0");
            Click("btnStart");
            // Zero is refused when automatic checking is on.
            Assert.Contains("请输入有效的定时间隔（大于0的整数）。", Log);

            // A threshold of 100 keeps the repeated rounds from reaching it.
            Type("txtFailureThreshold", "100");
            AddTask("127.0.0.1", FreePort());
            Type("txtInterval", "1");
            Click("btnStart");
            // Start stays disabled while the automatic checking runs.
            Assert.False(Get<Button>("btnStart").Enabled);
            Pump(2600);
            int rounds = Count(Log, "开始检测");
            // With a 1 s interval, 2.6 s of pumping must show at least three round markers.
            Assert.True(rounds >= 3, Log);

            Click("btnStop");
            Pump(1500);
            // After Stop, no new rounds appear, and Start becomes available again.
            Assert.Equal(rounds, Count(Log, "开始检测"));
            Assert.True(Get<Button>("btnStart").Enabled);
        }

        [Fact]
        public void MailIsSentAtTheThresholdAndAWrongPasswordIsLogged()
        {
            // The SMTP_* variables point at a local test server that stores each received message
            // as a file in SMTP_DIR.
            string inbox = Environment.GetEnvironmentVariable("SMTP_DIR");
            Type("txtSmtpServer", "127.0.0.1");
            Type("txtSmtpPort", Environment.GetEnvironmentVariable("SMTP_PORT"));
            Type("txtEmail", Environment.GetEnvironmentVariable("SMTP_LOGIN"));
            Type("txtEmailPassword", Environment.GetEnvironmentVariable("SMTP_PASSWORD"));
            Type("txtAdminEmail", "admin@localhost");
            Check("chkEmailMonitor", true);
            Type("txtFailureThreshold", "2");
            int closed = FreePort();
            AddTask("127.0.0.7", closed);
            // A snapshot is taken so that only files arriving during this test are counted.
            string[] before = Directory.GetFiles(inbox);

            Click("btnStart");
            Click("btnStart");
            // Two rounds reach the threshold of 2, and exactly one new message must arrive.
            var mail = MimeMessage.Load(Assert.Single(Directory.GetFiles(inbox).Except(before)));
            Assert.Equal("admin@localhost", mail.To.Mailboxes.Single().Address);
            Assert.Contains($"127.0.0.7:{closed}", mail.TextBody);

            Type("txtEmailPassword", "wrong");
            Click("btnStart");
            Assert.Contains("邮件发送失败", Log);
            // The failed login is logged and adds no message to the inbox.
            Assert.Single(Directory.GetFiles(inbox).Except(before));
        }
    }
}
