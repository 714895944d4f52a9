/*
 * Monitors a list of TCP endpoints from a WinForms window. Each task has a primary IP, port and
 * timeout and an optional backup, and is kept as a TaskItem object directly in lstIpPorts, which
 * holds the task list. btnStart_Click runs one check pass over the enabled tasks, either once or
 * on every timerPing tick, and CheckPort does each timed TCP connect. Consecutive failures and
 * whether a task is on its backup live in two dictionaries keyed by the primary "IP:Port";
 * crossing the threshold switches to the backup or sends a MailKit SMTP alert. Tasks come and go
 * through the form fields, a line-by-line config file and a colon-separated TXT import/export, and
 * every message goes through AddLog into rtbLog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using MailKit.Net.Smtp;
using MimeKit;

namespace IpPortChecker
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// A relative path, so it resolves against the process's current working directory. Save
        /// and load both use it, and the file holds every setting, the mail password included, as
        /// plain text lines.
        /// </summary>
        private const string ConfigFilePath = "config.txt";

        /// <summary>
        /// Line limit that AddLog enforces on rtbLog. btnSetMaxLogEntries_Click sets it only to
        /// values above 0, while LoadConfig takes whatever integer the file holds.
        /// </summary>
        private int MaxLogEntries { get; set; } = 100;

        public Form1()
        {
            InitializeComponent();
            // From here on timerPing is this new instance, and TimerPing_Tick is attached to it;
            // btnStart_Click and btnStop_Click start and stop this one.
            timerPing = new Timer();
            timerPing.Tick += new EventHandler(TimerPing_Tick);
            // Called once with null arguments, which the handler ignores, so the six backup
            // controls start in the disabled state that matches the unchecked box.
            chkEnableBackup_CheckedChanged(null, null);
            // Double-clicking a row is the only way into edit mode: it copies the selected task
            // into the fields and turns on btnEdit.
            lstIpPorts.DoubleClick += new EventHandler(lstIpPorts_DoubleClick);
        }

        /// <summary>
        /// Also fires whenever code sets chkEnableBackup.Checked, as LoadTaskToForm, ClearForm and
        /// LoadConfig do, so the backup fields follow the checkbox on those paths too.
        /// </summary>
        private void chkEnableBackup_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = chkEnableBackup.Checked;
            lblBackupIp.Enabled = enabled;
            txtBackupIp.Enabled = enabled;
            lblBackupPort.Enabled = enabled;
            txtBackupPort.Enabled = enabled;
            lblBackupTimeout.Enabled = enabled;
            txtBackupTimeout.Enabled = enabled;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // On first run the file is missing and LoadConfig only logs that, so the form starts
            // with empty fields and an empty list.
            LoadConfig(); // 程序启动时加载配置
            // Shows the limit after LoadConfig may have replaced it; LoadConfig itself never
            // writes this text box.
            txtMaxLogEntries.Text = MaxLogEntries.ToString();
            btnStop.Enabled = false; // 初始时停止按钮禁用
            btnEdit.Enabled = false; // 初始时编辑按钮禁用
        }

        private void TimerPing_Tick(object sender, EventArgs e)
        {
            // A Windows Forms timer raises Tick on the UI thread, so each pass, with its blocking
            // connects and mail sends, runs there and the window does not respond until the pass
            // ends. While chkAutoPing stays checked, each tick goes through the start branch
            // again: it re-reads the interval, restarts the timer and logs the start line.
            btnStart_Click(null, null); // 定时器触发时自动执行 Ping 操作
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // ValidateInputs logs its own message, so a failed check just leaves the fields as
            // they were typed.
            if (!ValidateInputs())
                return;

            // The int.Parse calls here cannot throw, because ValidateInputs has just parsed the
            // same text.
            var ipPortTimeout = new TaskItem
            {
                IsEnabled = this.chkTaskEnabled.Checked,
                IP = txtIp.Text,
                Port = int.Parse(txtPort.Text),
                Timeout = int.Parse(txtTimeout.Text)
            };

            if (chkEnableBackup.Checked)
            {
                // When this box is on, ValidateInputs has already made sure the backup port and
                // timeout parse, so this test mainly catches an empty backup IP.
                if (!string.IsNullOrEmpty(txtBackupIp.Text) && !string.IsNullOrEmpty(txtBackupPort.Text) && !string.IsNullOrEmpty(txtBackupTimeout.Text))
                {
                    ipPortTimeout.BackupIP = txtBackupIp.Text;
                    ipPortTimeout.BackupPort = int.Parse(txtBackupPort.Text);
                    ipPortTimeout.BackupTimeout = int.Parse(txtBackupTimeout.Text);
                }
                else
                {
                    AddLog("请输入备用服务器的IP地址、端口和超时时间。");
                    return;
                }
            }

            // The TaskItem itself goes into the list. Its ToString gives the row text, and every
            // later pass, save and export reads it back from Items.
            lstIpPorts.Items.Add(ipPortTimeout);
            // Resets chkTaskEnabled to checked and unchecks the backup box, which also disables
            // the backup fields.
            ClearForm();
        }

        /// <summary>
        /// Checks only that the fields are present and pass int.TryParse, so any integer gets
        /// through, including negatives and values above 65535. The backup IP is not checked here.
        /// </summary>
        private bool ValidateInputs()
        {
            if (string.IsNullOrEmpty(txtIp.Text) || string.IsNullOrEmpty(txtPort.Text) || string.IsNullOrEmpty(txtTimeout.Text))
            {
                AddLog("请输入IP地址、端口和超时时间。");
                return false;
            }

            if (!int.TryParse(txtPort.Text, out int _))
            {
                AddLog("端口必须是整数。");
                return false;
            }

            if (!int.TryParse(txtTimeout.Text, out int _))
            {
                AddLog("超时时间必须是整数。");
                return false;
            }

            // The backup fields are checked only while the box is on, so old text left in the
            // disabled backup fields never blocks an add or an edit.
            if (chkEnableBackup.Checked)
            {
                if (!int.TryParse(txtBackupPort.Text, out int _))
                {
                    AddLog("备用端口必须是整数。");
                    return false;
                }
                if (!int.TryParse(txtBackupTimeout.Text, out int _))
                {
                    AddLog("备用超时时间必须是整数。");
                    return false;
                }
            }

            return true;
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Editing needs both a double-clicked item and a selection; the double-clicked item
            // is the one edited, whichever row is selected now.
            if (currentEditingItem != null && this.lstIpPorts.SelectedIndex != -1)
            {
                // Validation runs before any field is written, so a failed check leaves the item
                // unchanged and edit mode stays on.
                if (!ValidateInputs()) return;

                // The item is the same object that sits in the list, so these writes change the
                // task directly. If IP or Port changes, the check pass uses a new "IP:Port" key,
                // so the task starts on its primary with a count of zero.
                currentEditingItem.IsEnabled = this.chkTaskEnabled.Checked;
                currentEditingItem.IP = txtIp.Text;
                currentEditingItem.Port = int.Parse(txtPort.Text);
                currentEditingItem.Timeout = int.Parse(txtTimeout.Text);

                // With the backup box on but the backup IP empty, BackupIP becomes "", which every
                // other method treats the same as having no backup.
                if (chkEnableBackup.Checked)
                {
                    currentEditingItem.BackupIP = txtBackupIp.Text;
                    currentEditingItem.BackupPort = int.Parse(txtBackupPort.Text);
                    currentEditingItem.BackupTimeout = int.Parse(txtBackupTimeout.Text);
                }
                else
                {
                    // Only BackupIP is cleared. The old BackupPort and BackupTimeout stay on the
                    // item, but ToString, export and the check pass ignore them because each tests
                    // BackupIP first.
                    currentEditingItem.BackupIP = null;
                }

                // The item was changed in place; putting it back at its own index makes the list
                // redraw its text from ToString.
                lstIpPorts.Items[lstIpPorts.Items.IndexOf(currentEditingItem)] = currentEditingItem;
                lstIpPorts.Refresh();
                btnAdd.Enabled = true;
                btnEdit.Enabled = false;
                // Clearing the reference ends edit mode; btnEdit_Click then does nothing until
                // another double-click sets it again.
                currentEditingItem = null;
                ClearForm();
            }
        }

        private void lstIpPorts_DoubleClick(object sender, EventArgs e)
        {
            if (lstIpPorts.SelectedIndex != -1)
            {
                // The cast holds because every path that fills the list adds TaskItem objects.
                currentEditingItem = (TaskItem)lstIpPorts.SelectedItem;
                LoadTaskToForm(currentEditingItem);
                btnAdd.Enabled = false;
                btnEdit.Enabled = true;
            }
        }

        /// <summary>
        /// Fields are filled from the task without validation. Setting chkEnableBackup.Checked
        /// fires its handler, so the backup fields are enabled only when the task has a backup.
        /// </summary>
        private void LoadTaskToForm(TaskItem task)
        {
            chkTaskEnabled.Checked = task.IsEnabled;
            txtIp.Text = task.IP;
            txtPort.Text = task.Port.ToString();
            txtTimeout.Text = task.Timeout.ToString();

            if (!string.IsNullOrEmpty(task.BackupIP))
            {
                chkEnableBackup.Checked = true;
                txtBackupIp.Text = task.BackupIP;
                txtBackupPort.Text = task.BackupPort.ToString();
                txtBackupTimeout.Text = task.BackupTimeout.ToString();
            }
            else
            {
                // With no backup, the backup text boxes keep whatever they held before, but they
                // stay disabled.
                chkEnableBackup.Checked = false;
            }
        }

        private void ClearForm()
        {
            chkTaskEnabled.Checked = true;   // 重置为默认启用状态
            txtIp.Clear();
            txtPort.Clear();
            txtTimeout.Clear();
            chkEnableBackup.Checked = false;
            txtBackupIp.Clear();
            txtBackupPort.Clear();
            txtBackupTimeout.Clear();
        }

        /// <summary>
        /// Start folder for both the import and export dialogs. It is set whenever an import file
        /// is picked with OK, even if reading that file then fails.
        /// </summary>
        private string lastImportDirectory = ""; // 记录上次导入的目录

        private void btnImport_Click(object sender, EventArgs e)
        {
            // 如果有上次导入目录，则打开该目录，否则打开应用程序目录
            openFileDialog1.InitialDirectory = string.IsNullOrEmpty(lastImportDirectory)
                ? Application.StartupPath
                : lastImportDirectory;

            // Cancel leaves both the list and lastImportDirectory unchanged.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // 记录当前导入的目录
                    lastImportDirectory = Path.GetDirectoryName(openFileDialog1.FileName);

                    // 调用导入逻辑
                    ImportTasksFromFile(openFileDialog1.FileName);
                    // Logged after the summary box closes and even when some lines failed, since
                    // per-line errors are counted inside ImportTasksFromFile. Only a failure to
                    // read the file at all reaches the catch below.
                    AddLog($"[{DateTime.Now}] 成功从文件导入任务: {openFileDialog1.FileName}");
                }
                catch (Exception ex)
                {
                    AddLog($"[{DateTime.Now}] 导入文件失败: {ex.Message}");
                }
            }
        }

        // 导入逻辑函数
        private void ImportTasksFromFile(string filePath)
        {
            int successCount = 0;
            int failCount = 0;

            // Reads the whole file up front. A missing or unreadable file throws from here to
            // btnImport_Click's catch before any task is added.
            string[] lines = File.ReadAllLines(filePath);
            foreach (string line in lines)
            {
                // 忽略空行和注释行（以#开头）
                if (string.IsNullOrWhiteSpace(line) || line.Trim().StartsWith("#"))
                {
                    continue;
                }
                try
                {
                    // Each field is trimmed after the split, so spaces around the colons are
                    // accepted.
                    string[] parts = line.Split(':');

                    // 兼容3/4字段格式
                    if (parts.Length < 3)
                    {
                        failCount++;
                        AddLog($"[{DateTime.Now}] 忽略无效行(字段不足): {line}");
                        continue;
                    }

                    // 启用状态判断：
                    // 1. 字段数≥4 且第一个字段是1/0 → 按导出格式解析
                    // 2. 其他情况 → 默认启用
                    bool exportFormat = parts.Length >= 4 && (parts[0] == "1" || parts[0] == "0");

                    // 字段解析逻辑
                    TaskItem item = new TaskItem
                    {
                        IsEnabled = exportFormat
                                    ? (parts[0] == "1")
                                    : true,

                        // 基础字段解析
                        IP = exportFormat ? parts[1].Trim() : parts[0].Trim(),
                        Port = int.Parse(exportFormat ? parts[2].Trim() : parts[1].Trim()),
                        Timeout = int.Parse(exportFormat ? parts[3].Trim() : parts[2].Trim())
                    };

                    // 备用服务器解析（支持两种格式）
                    int backupStartIndex = exportFormat ? 4 : 3;
                    // The backup is taken only when all three backup fields are there: a 7-part
                    // export line or a 6-part plain line; a shorter line keeps its main part and
                    // drops the backup.
                    if (parts.Length >= backupStartIndex + 3)
                    {
                        item.BackupIP = parts[backupStartIndex].Trim();
                        item.BackupPort = int.Parse(parts[backupStartIndex + 1].Trim());
                        item.BackupTimeout = int.Parse(parts[backupStartIndex + 2].Trim());
                    }

                    // Tasks are appended with no duplicate check, so importing the same file twice
                    // lists each task twice. Tasks that share a primary IP and port then also
                    // share one failure count and one backup flag.
                    lstIpPorts.Items.Add(item);
                    successCount++;
                }
                catch (Exception ex)
                {
                    // A bad number in any field, main or backup, lands here and drops the whole
                    // line, its main part included.
                    failCount++;
                    AddLog($"[{DateTime.Now}] 处理行时出错: {line}\n错误: {ex.Message}");
                }
            }

            // This box appears before btnImport_Click logs success, so the success log line comes
            // after the dialog closes.
            MessageBox.Show($"导入完成\n成功: {successCount}条\n失败: {failCount}条",
                            "导入结果", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lstIpPorts.SelectedIndex != -1)
            {
                TaskItem selectedItem = (TaskItem)lstIpPorts.SelectedItem;
                // This is the same key the check pass uses. Another task with the same primary IP
                // and port shares this entry, so deleting one task also clears the backup flag for
                // the other.
                string taskKey = $"{selectedItem.IP}:{selectedItem.Port}";

                // 清理字典状态
                if (usingBackupServers.ContainsKey(taskKey))
                {
                    usingBackupServers.Remove(taskKey);
                }

                lstIpPorts.Items.RemoveAt(lstIpPorts.SelectedIndex);
                btnAdd.Enabled = true;
                btnEdit.Enabled = false;
                // Deleting ends any edit in progress, whichever item was being edited.
                currentEditingItem = null;
            }
            else
            {
                AddLog("请先选择一个条目。");
            }
        }

        /// <summary>
        /// Handles both the Start button and every timer tick. With auto-ping checked, the interval
        /// is validated and the timer started before the pass below, so a pass runs now and again
        /// every interval seconds. With it unchecked, the timer is stopped, one pass runs, and the
        /// buttons stay as they were.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            if (chkAutoPing.Checked)
            {
                if (!int.TryParse(txtInterval.Text, out int interval) || interval <= 0)
                {
                    AddLog("请输入有效的定时间隔（大于0的整数）。");
                    return;
                }
                // Converts seconds to milliseconds; for example, 30 gives 30000.
                timerPing.Interval = interval * 1000; // 转换为毫秒
                timerPing.Start();
                btnStart.Enabled = false;
                btnStop.Enabled = true;
                AddLog($"[{DateTime.Now}] 任务已启动。");
            }
            else
            {
                timerPing.Stop();
            }

            // Tasks are checked one after another, and each CheckPort can block for up to its
            // timeout. Three tasks with 5-second timeouts can take about 15 seconds, and a task on
            // its backup probes twice, so it can take twice as long.
            foreach (var item in lstIpPorts.Items)
            {
                var ipPort = (TaskItem)item;
                if (!ipPort.IsEnabled)
                    continue; // 跳过禁用的任务
                try
                {
                    // A task counts as having a backup only when BackupIP is non-empty; BackupPort
                    // and BackupTimeout are not looked at for this.
                    bool hasBackup = !string.IsNullOrEmpty(ipPort.BackupIP);

                    // 初始化参数
                    string primaryIp = ipPort.IP;
                    int primaryPort = ipPort.Port;
                    int primaryTimeout = ipPort.Timeout;
                    string backupIp = ipPort.BackupIP;
                    int backupPort = ipPort.BackupPort;
                    int backupTimeout = ipPort.BackupTimeout;
                    // Failures and the backup flag are kept per task, under its primary IP and port.
                    string taskKey = $"{primaryIp}:{primaryPort}";

                    // 判断当前使用的服务器
                    bool isUsingBackup = usingBackupServers.ContainsKey(taskKey) && usingBackupServers[taskKey];

                    // 设置当前检测目标
                    string currentIp = isUsingBackup ? backupIp : primaryIp;
                    // While the task is on its backup, both the probe and the log line use the
                    // backup's address and timeout. A missing dictionary entry means the primary.
                    int currentPort = isUsingBackup ? backupPort : primaryPort;
                    int currentTimeout = isUsingBackup ? backupTimeout : primaryTimeout;

                    // 记录日志
                    string serverType = isUsingBackup ? "备用服务器" : "主服务器";
                    AddLog(
                        $"[{DateTime.Now}] 开始检测: {serverType} {currentIp}:{currentPort} (超时: {currentTimeout}s)...");

                    // 执行检测
                    bool isSuccess = CheckPort(currentIp, currentPort, currentTimeout);

                    if (isSuccess)
                    {
                        AddLog($"[{DateTime.Now}] {serverType}检测成功: {currentIp}:{currentPort}");

                        // 如果当前使用备用服务器且检测成功，检查主服务器是否恢复
                        if (isUsingBackup)
                        {
                            // Even when the backup answers, the primary is probed on every pass,
                            // so the task returns to the primary the first time the primary
                            // answers.
                            bool isPrimarySuccess = CheckPort(primaryIp, primaryPort, primaryTimeout);
                            if (isPrimarySuccess)
                            {
                                // Writing false instead of removing the entry has the same effect,
                                // because the lookup reads both a missing entry and false as
                                // "primary".
                                usingBackupServers[taskKey] = false;
                                ResetFailureCount(taskKey, "Port");
                                AddLog($"[{DateTime.Now}] 主服务器已恢复: {primaryIp}:{primaryPort}，已切换回主服务器");

                                if (chkEmailMonitor.Checked)
                                {
                                    SendEmail(txtAdminEmail.Text,
                                        $"您的主服务器 {primaryIp}:{primaryPort} 已恢复，已切换回主服务器监控。");
                                }
                            }
                        }
                        else
                        {
                            // One success on the primary sets the count back to zero, so the
                            // threshold counts only consecutive failures.
                            ResetFailureCount(taskKey, "Port");
                        }
                    }
                    else
                    {
                        AddLog($"[{DateTime.Now}] {serverType}检测失败: {currentIp}:{currentPort}");
                        // The counter is always kept under the primary IP and port, even when the
                        // backup is the one that failed.
                        IncrementFailureCount(taskKey, "Port");

                        // 如果备用服务器也失败，尝试切回主服务器
                        if (isUsingBackup)
                        {
                            bool isPrimarySuccess = CheckPort(primaryIp, primaryPort, primaryTimeout);
                            if (isPrimarySuccess)
                            {
                                usingBackupServers[taskKey] = false;
                                ResetFailureCount(taskKey, "Port");
                                AddLog($"[{DateTime.Now}] 备用服务器失败但主服务器已恢复，已切换回主服务器");

                                if (chkEmailMonitor.Checked)
                                {
                                    SendEmail(txtAdminEmail.Text,
                                        $"检测到备用服务器 {backupIp}:{backupPort} 失败，但主服务器 {primaryIp}:{primaryPort} 已恢复，已切换回主服务器监控。");
                                }
                            }

                            else
                            {
                                // The threshold is parsed only on this failure path; non-numeric
                                // text throws here, the per-task catch logs it, and the rest of
                                // the list is still checked. The count keeps climbing past the
                                // threshold, so this both-down alert repeats on every failed pass
                                // until a check succeeds.
                                if (GetFailureCount(taskKey, "Port") >= int.Parse(txtFailureThreshold.Text))
                                {
                                    AddLog($"[{DateTime.Now}] 主备服务器均不可用");
                                    if (chkEmailMonitor.Checked)
                                    {
                                        SendEmail(txtAdminEmail.Text,
                                            $"警告：主服务器 {primaryIp}:{primaryPort} 和备用服务器 {backupIp}:{backupPort} 均不可用！");
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An example with threshold 3 and a backup: three failed passes on the
                            // primary raise the count to 1, 2 and 3. At 3 the task switches to the
                            // backup and the count returns to 0, so the backup gets its own three
                            // failures before the both-down alert.
                            if (GetFailureCount(taskKey, "Port") >= int.Parse(txtFailureThreshold.Text))
                            {
                                if (hasBackup)
                                {
                                    // 主服务器达到失败阈值，切换到备用服务器
                                    usingBackupServers[taskKey] = true;
                                    // The backup's failures are counted from zero, under the same
                                    // primary key.
                                    ResetFailureCount(taskKey, "Port");
                                    AddLog(
                                        $"[{DateTime.Now}] 主服务器连续失败达到阈值，切换到备用服务器: {backupIp}:{backupPort}");

                                    if (chkEmailMonitor.Checked)
                                    {
                                        SendEmail(txtAdminEmail.Text,
                                            $"您的主服务器 {primaryIp}:{primaryPort} 连续失败超过阈值，已切换至备用服务器 {backupIp}:{backupPort} 进行监控。");
                                    }
                                }
                                else
                                {
                                    // Without a backup the count is never reset here, so this
                                    // warning is sent again on every further failed pass.
                                    if (chkEmailMonitor.Checked)
                                    {
                                        SendEmail(txtAdminEmail.Text,
                                            $"警告：主服务器 {primaryIp}:{primaryPort} 连续失败超过阈值！");
                                    }
                                }
                            }
                        }
                    }

                    // Printed after each task's block; it is skipped when an exception ends the
                    // task's turn first.
                    AddLog("----------------------------------------");
                }
                catch (Exception ex)
                {
                    // ipPort is formatted by TaskItem.ToString. An error such as a non-numeric
                    // threshold ends only this task's turn.
                    AddLog($"[{DateTime.Now}] 处理条目时发生错误: {ipPort}\n错误信息: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Stopping only halts future ticks. Failure counts and backup flags are kept, so the next
        /// start carries on from them.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            timerPing.Stop();
            btnStart.Enabled = true;
            btnStop.Enabled = false;
            AddLog($"[{DateTime.Now}] 任务已停止。");
        }

        /// <summary>
        /// The timeout is in seconds. BeginConnect starts the connect and WaitOne blocks for up to
        /// timeout*1000 ms; a timeout of 0 checks without waiting. A signalled handle means only
        /// that the attempt finished: EndConnect throws for a refused or failed connect, and the
        /// catch turns that into false plus a log line.
        /// </summary>
        private bool CheckPort(string ip, int port, int timeout)
        {
            TcpClient client = null;
            try
            {
                client = new TcpClient();
                var asyncResult = client.BeginConnect(ip, port, null, null);
                var waitHandle = asyncResult.AsyncWaitHandle;
                bool success = waitHandle.WaitOne(timeout * 1000);

                if (success)
                {
                    client.EndConnect(asyncResult);
                    return true;
                }
                else
                {
                    // On timeout, closing the client abandons the pending attempt; the finally
                    // block closes it again.
                    client.Close();
                    return false;
                }
            }
            catch (Exception ex)
            {
                AddLog($"[{DateTime.Now}] 端口检测异常: {ip}:{port}, 错误信息: {ex.Message}");
                return false;
            }
            finally
            {
                // Runs on every path, so no socket stays open after a check. A success means the
                // port accepted a connection, which is closed here at once.
                if (client != null)
                {
                    client.Close();
                }
            }
        }

        /// <summary>
        /// Reads the server, port, SSL flag, sender and password from the form at call time, so
        /// edits apply to the next mail without saving. Every error, including a non-numeric port,
        /// is logged and swallowed, so a failed alert never interrupts a check pass.
        /// </summary>
        private void SendEmail(string toEmail, string message)
        {
            try
            {
                var mimeMessage = new MimeMessage();
                // The sender address is also the login name that Authenticate uses below.
                mimeMessage.From.Add(new MailboxAddress("IP端口监控", txtEmail.Text));
                mimeMessage.To.Add(new MailboxAddress("管理员", toEmail));
                mimeMessage.Subject = "IP端口检测通知";

                mimeMessage.Body = new TextPart("plain")
                {
                    Text = message
                };

                using (var client = new SmtpClient())
                {
                    // With the bool overload, true makes MailKit use SSL from the start of the
                    // connection.
                    client.Connect(txtSmtpServer.Text, int.Parse(txtSmtpPort.Text), chkEnableSsl.Checked);
                    client.Authenticate(txtEmail.Text, txtEmailPassword.Text);
                    client.Send(mimeMessage);
                    client.Disconnect(true);
                }
                AddLog($"[{DateTime.Now}] 邮件发送成功: {toEmail}");
            }
            catch (Exception ex)
            {
                AddLog($"[{DateTime.Now}] 邮件发送失败: {ex.Message}");
            }
        }

        /// <summary>
        /// The file holds fifteen setting lines in this order, then the task count, then seven
        /// lines per task. LoadConfig reads purely by position, so any line added or moved here
        /// needs the same change there. Booleans are written as "True" or "False", which bool.Parse
        /// reads back; text fields are written unchecked.
        /// </summary>
        private void btnSaveConfig_Click(object sender, EventArgs e)
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(ConfigFilePath))
                {
                    writer.WriteLine(txtSmtpServer.Text);
                    writer.WriteLine(txtSmtpPort.Text);
                    writer.WriteLine(txtEmail.Text);
                    writer.WriteLine(txtEmailPassword.Text);
                    writer.WriteLine(chkEnableSsl.Checked);
                    writer.WriteLine(txtAdminEmail.Text);
                    writer.WriteLine(chkAutoPing.Checked);
                    writer.WriteLine(chkEmailMonitor.Checked);
                    writer.WriteLine(txtInterval.Text);
                    // Writes MaxLogEntries, not txtMaxLogEntries, so a value typed in that box but
                    // never applied is not saved.
                    writer.WriteLine(MaxLogEntries); // 保存最大日志条目数
                    writer.WriteLine(txtFailureThreshold.Text); // 保存连续失败次数阈值
                    writer.WriteLine(chkEnableBackup.Checked);
                    writer.WriteLine(txtBackupIp.Text);
                    writer.WriteLine(txtBackupPort.Text);
                    writer.WriteLine(txtBackupTimeout.Text);
                    // The count tells LoadConfig how many seven-line groups follow.
                    writer.WriteLine(lstIpPorts.Items.Count);
                    foreach (TaskItem item in lstIpPorts.Items)
                    {
                        writer.WriteLine(item.IsEnabled);
                        writer.WriteLine(item.IP);
                        writer.WriteLine(item.Port);
                        writer.WriteLine(item.Timeout);
                        // A null BackupIP becomes an empty line, which LoadConfig reads as no
                        // backup.
                        writer.WriteLine(item.BackupIP ?? "");
                        // Written even without a backup, so every task takes exactly seven lines;
                        // in that case LoadConfig reads these and discards them.
                        writer.WriteLine(item.BackupPort);
                        writer.WriteLine(item.BackupTimeout);
                    }
                }
                AddLog("配置已保存！");
            }
            catch (Exception ex)
            {
                AddLog("保存配置失败: " + ex.Message);
            }
        }

        private void btnLoadConfig_Click(object sender, EventArgs e)
        {
            LoadConfig();
        }

        /// <summary>
        /// ReadLine returns null past the end of the file, and bool.Parse or int.Parse then throws.
        /// The catch logs it; fields already read stay filled in, and the task list is untouched if
        /// the failure comes before the count line.
        /// </summary>
        private void LoadConfig()
        {
            if (File.Exists(ConfigFilePath))
            {
                try
                {
                    using (StreamReader reader = new StreamReader(ConfigFilePath))
                    {
                        // Plain strings are taken exactly as read; a null past the end of the file
                        // leaves the box empty.
                        txtSmtpServer.Text = reader.ReadLine();
                        txtSmtpPort.Text = reader.ReadLine();
                        txtEmail.Text = reader.ReadLine();
                        txtEmailPassword.Text = reader.ReadLine();
                        chkEnableSsl.Checked = bool.Parse(reader.ReadLine());
                        txtAdminEmail.Text = reader.ReadLine();
                        chkAutoPing.Checked = bool.Parse(reader.ReadLine());
                        chkEmailMonitor.Checked = bool.Parse(reader.ReadLine());
                        txtInterval.Text = reader.ReadLine();
                        // Any integer is accepted here, 0 and negatives included, unlike
                        // btnSetMaxLogEntries_Click.
                        MaxLogEntries = int.Parse(reader.ReadLine());
                        txtFailureThreshold.Text = reader.ReadLine();
                        // Fires chkEnableBackup_CheckedChanged, so the backup fields' enabled
                        // state follows the loaded value.
                        chkEnableBackup.Checked = bool.Parse(reader.ReadLine());
                        txtBackupIp.Text = reader.ReadLine();
                        txtBackupPort.Text = reader.ReadLine();
                        txtBackupTimeout.Text = reader.ReadLine();

                        // Loading replaces the list rather than adding to it; the failure-count
                        // and backup-flag dictionaries are left as they are.
                        lstIpPorts.Items.Clear();
                        int count = int.Parse(reader.ReadLine());
                        for (int i = 0; i < count; i++)
                        {
                            TaskItem item = new TaskItem
                            {
                                IsEnabled = bool.Parse(reader.ReadLine()),
                                IP = reader.ReadLine(),
                                Port = int.Parse(reader.ReadLine()),
                                Timeout = int.Parse(reader.ReadLine()),
                                BackupIP = reader.ReadLine()
                            };
                            if (!string.IsNullOrEmpty(item.BackupIP))
                            {
                                item.BackupPort = int.Parse(reader.ReadLine());
                                item.BackupTimeout = int.Parse(reader.ReadLine());
                            }
                            else
                            {
                                // These two lines are read and discarded to stay aligned, so the
                                // next task always starts seven lines after the previous one.
                                reader.ReadLine();
                                reader.ReadLine();
                            }
                            lstIpPorts.Items.Add(item);
                        }
                    }
                    AddLog("配置已加载！");
                }
                catch (Exception ex)
                {
                    AddLog("加载配置失败: " + ex.Message);
                }
            }
            else
            {
                AddLog("配置文件不存在，请先保存配置。");
            }
        }

        /// <summary>
        /// Once the line count reaches MaxLogEntries, the oldest line is dropped before the new
        /// message is appended. Only one line goes per call, so a message holding "\n", such as the
        /// per-line import errors, adds more lines than it removes.
        /// </summary>
        private void AddLog(string message)
        {
            if (rtbLog.Lines.Length >= MaxLogEntries)
            {
                var lines = rtbLog.Lines;
                if (lines.Length > 0)
                {
                    var newLines = new string[lines.Length - 1];
                    Array.Copy(lines, 1, newLines, 0, lines.Length - 1);
                    // Joined by hand: Mono's Lines setter drops the empty last entry, and with it
                    // the final newline.
                    rtbLog.Text = string.Join("\n", newLines);
                }
            }

            // AppendText followed by ScrollToCaret keeps the newest entry in view.
            rtbLog.AppendText(message + "\n");
            rtbLog.ScrollToCaret();
        }

        private void btnSetMaxLogEntries_Click(object sender, EventArgs e)
        {
            if (int.TryParse(txtMaxLogEntries.Text, out int maxEntries) && maxEntries > 0)
            {
                MaxLogEntries = maxEntries;
                // Writes back the parsed number, so " 50" is shown as "50".
                txtMaxLogEntries.Text = MaxLogEntries.ToString();
                AddLog($"日志最大条目数已设置为: {MaxLogEntries}");
            }
            else
            {
                AddLog("请输入有效的最大条目数（大于0的整数）。");
            }
        }

        /// <summary>
        /// Consecutive failures per task, under the key "IP:Port_Port" built from the primary IP
        /// and port. Every shown call passes the type "Port".
        /// </summary>
        private Dictionary<string, int> failureCounts = new Dictionary<string, int>();

        /// <summary>
        /// True while a task is on its backup; a missing entry or false both mean the primary. Only
        /// btnStart_Click sets entries, and only btnDelete_Click removes them.
        /// </summary>
        private Dictionary<string, bool> usingBackupServers = new Dictionary<string, bool>();

        /// <summary>
        /// A key seen for the first time starts at 1, and every call logs the new value.
        /// </summary>
        private void IncrementFailureCount(string taskKey, string type)
        {
            string key = taskKey + "_" + type;
            if (failureCounts.ContainsKey(key))
            {
                failureCounts[key]++;
            }
            else
            {
                failureCounts[key] = 1;
            }

            AddLog($"[{DateTime.Now}] {taskKey} 的{type}连续失败次数已增加至: {failureCounts[key]}");
        }

        /// <summary>
        /// Only zeroes a key that already exists. A key that was never incremented stays absent,
        /// which GetFailureCount reads as 0 anyway.
        /// </summary>
        private void ResetFailureCount(string taskKey, string type)
        {
            string key = taskKey + "_" + type;
            if (failureCounts.ContainsKey(key))
            {
                failureCounts[key] = 0;
            }
        }

        private int GetFailureCount(string taskKey, string type)
        {
            string key = taskKey + "_" + type;
            return failureCounts.ContainsKey(key) ? failureCounts[key] : 0;
        }

        /// <summary>
        /// Holds the item itself rather than an index. The double-click handler sets it, and a
        /// finished edit or any delete clears it.
        /// </summary>
        private TaskItem currentEditingItem = null; // 当前编辑的条目

        // 导出按钮事件
        private void btnExportTxt_Click(object sender, EventArgs e)
        {
            // 配置保存对话框
            saveFileDialog1.Filter = "文本文件|*.txt";
            // Starts in the last import folder; exporting does not change lastImportDirectory.
            saveFileDialog1.DefaultExt = "txt";
            saveFileDialog1.Title = "导出任务列表";
            saveFileDialog1.InitialDirectory =
                string.IsNullOrEmpty(lastImportDirectory) ? Application.StartupPath : lastImportDirectory;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    using (StreamWriter writer = new StreamWriter(saveFileDialog1.FileName))
                    {
                        // 添加文件头说明
                        writer.WriteLine("# 任务列表导出格式说明");
                        // These header lines begin with "#", which ImportTasksFromFile skips, so
                        // an exported file can be imported back unchanged.
                        writer.WriteLine("# 格式: 启用状态(1/0):IP:端口:超时:备用IP:备用端口:备用超时");
                        writer.WriteLine("# 启用状态：1表示启用，0表示禁用");
                        writer.WriteLine("# 备用服务器部分可选，用英文冒号分隔");

                        foreach (TaskItem item in lstIpPorts.Items)
                        {
                            // 状态转换：True→1，False→0
                            int enabledFlag = item.IsEnabled ? 1 : 0;

                            // 构建行数据
                            string line = $"{enabledFlag}:{item.IP}:{item.Port}:{item.Timeout}";

                            // 若有备用服务器则追加
                            if (!string.IsNullOrEmpty(item.BackupIP))
                            {
                                line += $":{item.BackupIP}:{item.BackupPort}:{item.BackupTimeout}";
                            }

                            writer.WriteLine(line);
                        }
                    }

                    AddLog($"[{DateTime.Now}] 成功导出任务到: {saveFileDialog1.FileName}");
                    // The count covers the whole list, disabled tasks included.
                    MessageBox.Show($"成功导出 {lstIpPorts.Items.Count} 条任务",
                        "导出完成", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    AddLog($"[{DateTime.Now}] 导出失败: {ex.Message}");
                    MessageBox.Show($"导出失败: {ex.Message}",
                        "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// One monitored task, which can be changed after creation. The same instance sits in the
        /// ListBox and btnEdit_Click changes it in place.
        /// </summary>
        public class TaskItem
        {
            public bool IsEnabled { get; set; }
            public string IP { get; set; }
            public int Port { get; set; }
            public int Timeout { get; set; }
            /// <summary>
            /// Null or empty means no backup everywhere it is read; BackupPort and BackupTimeout
            /// matter only when this is set.
            /// </summary>
            public string BackupIP { get; set; }
            public int BackupPort { get; set; }
            public int BackupTimeout { get; set; }

            public override string ToString()
            {
                // 状态显示逻辑
                string statusLabel = IsEnabled ? "[✓]" : "[×]";
                string mainInfo = $"{statusLabel} {IP}:{Port} (Timeout: {Timeout}s)";

                // 备用服务器拼接
                if (!string.IsNullOrEmpty(BackupIP))
                {
                    return $"{mainInfo} [Backup: {BackupIP}:{BackupPort} (Timeout: {BackupTimeout}s)]";
                }
                return mainInfo;
            }
        }
    }
}
