/*
 * Keeps a small always-on-top panel and its tray icon in sync with a remote list of files,
 * downloading new ones into the local save folder. The single instance, obtained through Instance,
 * slides to the lower right of the primary screen on load and snaps back to the right edge after
 * each drag. Each activation, MQTT message, refresh button or refresh menu item funnels into
 * RefreshFiles, which fetches the file list over HTTP. For each file it looks up a local path
 * cached under an MD5-based key, downloads through a presigned URL when needed, and records the
 * saved path. The refreshing and refreshAgain flags merge requests that arrive while a fetch is
 * running, and notifications start a tray icon blink that a click on the icon stops.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using LiteDB;
using Microsoft.Win32;
using printtransfer.cos;
using printtransfer.http;
using printtransfer.http.bean;
using printtransfer.utils;
using printtransfer.utils.update;
using File = System.IO.File;

namespace printtransfer
{
    public partial class FloatingBallForm : Form
    {
        /// <summary>
        /// Holds the negated cursor position inside the form at the moment of a left press;
        /// MouseMove adds it to the screen cursor so the grabbed point stays under the pointer.
        /// </summary>
        private Point mouseOffset;
        private Timer _animTimer;
        private UpdateService updateService;
        /// <summary>
        /// Counts animation ticks from 0; the timer stops on the tick that raises it past 30, so
        /// one slide lasts about 30 × 16 ms ≈ 480 ms.
        /// </summary>
        private int _animStep = 0;
        private Point _startPoint;
        private Point _targetPoint;
        /// <summary>
        /// Filled lazily by Instance and replaced whenever the previous form has been disposed.
        /// </summary>
        static FloatingBallForm _instance;
        Timer timerBlink;
        /// <summary>
        /// Flipped on every blink tick; when it is false the next tick switches to the message
        /// icon. Stopping the blink does not reset it, so a later blink may begin on either icon.
        /// </summary>
        bool isHighlighted;
        /// <summary>
        /// True from the moment a fetch is issued until its success or failure callback runs;
        /// RefreshFiles returns early while it is set.
        /// </summary>
        bool refreshing =false;
        bool refreshAgain = false; // 刷新中又收到刷新请求，刷新完成后再刷新一次
        /// <summary>
        /// The constructor is private, so callers must go through Instance. The periodic update
        /// check starts as soon as the form object is built, before it is shown.
        /// </summary>
        private FloatingBallForm()
        {
            InitializeComponent();
            updateService = new UpdateService();
            updateService.StartPeriodicCheck();

            timerBlink = new Timer();
            timerBlink.Interval = 500;  // 闪烁间隔
            timerBlink.Tick += TimerBlink_Tick;
            _animTimer = new Timer();
            _animTimer.Interval = 16; // 约 60fps
            _animTimer.Tick += AnimationTimer_Tick;
        }

        /// <summary>
        /// Load fires once per form instance, so the menu handlers are attached only here and not
        /// duplicated. The start point is whatever position the form was given before the slide
        /// begins.
        /// </summary>
        private void FloatingBallForm_Load(object sender, EventArgs e)
        {
            _startPoint = Location;
            // Uses full screen bounds, not the working area; for a 1920×1080 screen and a 200×69
            // form the target is (1710, 891).
            _targetPoint = new Point(
                Screen.PrimaryScreen.Bounds.Width - Width - 10,
                Screen.PrimaryScreen.Bounds.Height - Height - 120 // 距离底部120px
            );
            _animStep = 0;
            _animTimer.Start();
            hideOrShowToolStripMenuItem.Click += hideOrShowToolStripMenuItem_Click;
            refreshToolStripMenuItem.Click += refreshToolStripMenuItem_Click;
            openFilesToolStripMenuItem.Click += openFilesToolStripMenuItem_Click;
            settingsToolStripMenuItem.Click += settingsToolStripMenuItem_Click;
            exitToolStripMenuItem.Click += exitToolStripMenuItem_Click;



            UpdateUtils.initCheckUpdateShow();

        }

    

        /// <summary>
        /// Returns the live instance, or builds a new one if none exists or the old one was
        /// disposed, so a closed form is never handed out.
        /// </summary>
        public static FloatingBallForm Instance
        {
            get
            {
                if (_instance == null || _instance.IsDisposed)
                {
                    _instance = new FloatingBallForm();
                }
                return _instance;
            }
        }

    

        /// <summary>
        /// Copies OpenForms with ToList before iterating, so changes to that collection during the
        /// loop do not disturb it; every other open form, FirstForm or not, is hidden.
        /// </summary>
        private void HideAllForm()
        {
            // 遍历所有打开的窗体
            foreach (var form in Application.OpenForms.Cast<Form>().ToList())
            {
                // 确保不是主窗体本身且窗体存在
                if (form != null && form != this)
                {
                    // 检查窗体类型并执行不同的隐藏操作
                    if (form is FirstForm)
                    {
                        form.Hide();
                    }
                    else
                    {
                        form.Hide();
                    }
                }
            }
        }
        /// <summary>
        /// Starts a refresh and immediately raises a tray balloon saying new files are arriving; it
        /// does not wait for the download.
        /// </summary>
        private void OnMqttReceived()
        {
            RefreshFiles();
            ShowSimpleNotification("打印快传提示", "您有新文件正在接收......");
        }
        /// <summary>
        /// Runs on every activation, not just the first, so each time the form gains focus the MQTT
        /// callback is registered again, other forms are hidden and a refresh is requested.
        /// </summary>
        private void FloatingBallForm_Activated(object sender, EventArgs e)
        {
            MqttClient.RegisterMqttReceive(OnMqttReceived);
            HideAllForm();

            RefreshFiles();
        }

        /// <summary>
        /// 简单托盘文本提示
        /// </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        public void ShowSimpleNotification(string title, string message)
        {
            Console.WriteLine(" timerBlink.Start() ");
            // The blink continues until a left click or double click on the tray icon stops it;
            // the balloon is requested with a 5000 ms timeout.
            timerBlink.Start();
            notifyIcon1.ShowBalloonTip(5000, title, message, ToolTipIcon.None);
        }
        // 定义一个闪烁的定时器事件处理程序
        private void TimerBlink_Tick(object sender, EventArgs e)
        {
            Console.WriteLine("TimerBlink_Tick");
            // Each 500 ms tick swaps between the two icons, so one full on/off cycle takes one
            // second.
            if (isHighlighted)
            {
                // 切换回原图标
                notifyIcon1.Icon = Properties.Resources.myicon;
            }
            else
            {
                // 切换到高亮图标
              
                notifyIcon1.Icon = Properties.Resources.icon_msg;
            }

            // 更新高亮状态
            isHighlighted = !isHighlighted;
        }
        /// <summary>
        /// Left click stops the blink, restores the normal icon and opens the save folder; right
        /// click shows the context menu.
        /// </summary>
        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // 单击打开文件保存目录
                if (timerBlink != null)
                {
                    timerBlink.Stop(); // 停止闪烁
                }
                notifyIcon1.Icon = Properties.Resources.myicon;
                Console.WriteLine("NotifyIcon_Click");
                OpenFolderUtils.OpenFileSaveFolder();
            }
            else if (e.Button == MouseButtons.Right)
            {
                // 右键单击显示上下文菜单
                contextMenuStrip1.Show();
            }
        }
        // 双击托盘图标显示主窗体
        private void notifyIcon1_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Left double click stops the blink and brings the floating form back.
            if (e.Button == MouseButtons.Left)
            {
                if (timerBlink != null)
                {
                    timerBlink.Stop(); // 停止闪烁
                }
                notifyIcon1.Icon = Properties.Resources.myicon;
                Show();
            }
        }

        /// <summary>
        /// Example: at step 15 progress is 0.5, eased to 0.75, so the form sits three quarters of
        /// the way from start to target.
        /// </summary>
        private void AnimationTimer_Tick(object sender, EventArgs e)
        {
            _animStep++;
            if (_animStep > 30) // 动画总步数
            {
                _animTimer.Stop();
                // Snapping to the exact target removes any leftover from the integer truncation in
                // the steps above.
                this.Location = _targetPoint;
                return;
            }

            double progress = (double)_animStep / 30;
            // 使用缓动曲线计算当前位置
            double currentProgress = EaseOutQuad(progress);

            int x = _startPoint.X + (int)((_targetPoint.X - _startPoint.X) * currentProgress);
            int y = _startPoint.Y + (int)((_targetPoint.Y - _startPoint.Y) * currentProgress);
            this.Location = new Point(x, y);
        }


        private void FloatingBallForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Example: a press at (20, 10) inside the form stores (-20, -10); with the cursor
                // at screen (500, 300) the form moves to (480, 290).
                this.mouseOffset = new Point(-e.X, -e.Y);
            }
        }
        private void FloatingBallForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point point = Control.MousePosition;
                point.Offset(this.mouseOffset);
                Location = point;
            }
        }

        /// <summary>
        /// Fires for any mouse button, also from label1, and only moves horizontally: the form ends
        /// 10 px from the right edge of the primary screen, keeping its vertical position.
        /// </summary>
        private void FloatingBallForm_MouseUp(object sender, MouseEventArgs e)
        {
            // 获取屏幕尺寸
            int screenWidth = Screen.PrimaryScreen.Bounds.Width;
            // 吸附到屏幕右侧
            this.Left = screenWidth - this.Width - 10;
        }

        // 缓动函数：Quadratic Out
        private double EaseOutQuad(double progress)
        {
            // Computes p·(2 − p): 0 maps to 0, 1 to 1 and 0.5 to 0.75, so motion is fast at first
            // and slows near the end.
            return -progress * (progress - 2);
        }


        /// <summary>
        /// Hides the form and makes sure the tray icon is visible so the form can be restored by
        /// double click or the menu.
        /// </summary>
        private void buttonMini_Click(object sender, EventArgs e)
        {
            Hide();
            notifyIcon1.Visible = true;
        }

   

        /// <summary>
        /// Keeps the menu item text matching the current visibility, whichever path changed it.
        /// </summary>
        private void FloatingBallForm_VisibleChanged(object sender, EventArgs e)
        {
            Console.WriteLine("FloatingBallForm_VisibleChanged this.Visible = " + this.Visible);
            if (this.Visible)
            {
                hideOrShowToolStripMenuItem.Text = "隐藏悬浮窗";
                
            }
            else
            {
                hideOrShowToolStripMenuItem.Text = "显示悬浮窗";
            }
        }  
        private void hideOrShowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                this.Hide();
            }
            else
            {
                this.Show();
            }
            Console.WriteLine("hideOrShowToolStripMenuItem_Click this.Visible = " + this.Visible);
            // 隐藏上下文菜单
            contextMenuStrip1.Hide();
        }

        /// <summary>
        /// RefreshFiles is async void and not awaited, so this notification is shown once
        /// RefreshFiles returns, not after the files are saved.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshFiles();
            // 隐藏上下文菜单
            contextMenuStrip1.Hide();
            ShowSimpleNotification("打印快传提示", "文件已刷新完成，请点击查看");
        }

        private void openFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {


            OpenFolderUtils.OpenFileSaveFolder();
            // 隐藏上下文菜单
            contextMenuStrip1.Hide();
        }
        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {


            MainSettingForm form = MainSettingForm.Instance;
            form.WindowState = FormWindowState.Normal;
            form.BringToFront();  // 将窗体置于前台
            form.Activate();      // 激活窗体（获取焦点）
            form.Show();

            // 隐藏上下文菜单
            contextMenuStrip1.Hide();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
           
            // 隐藏上下文菜单
            contextMenuStrip1.Hide();

            // Disposing the tray icon before exiting removes it from the notification area at
            // once.
            notifyIcon1.Dispose();
            Application.Exit();
        }




        private void buttonOpenFiles_Click(object sender, EventArgs e)
        {
            OpenFolderUtils.OpenFileSaveFolder();
        }

        private void buttonSettings_Click(object sender, EventArgs e)
        {
            MainSettingForm form =MainSettingForm.Instance;
            form.WindowState = FormWindowState.Normal;
            form.BringToFront();  // 将窗体置于前台
            form.Activate();      // 激活窗体（获取焦点）
            form.Show();
        }
        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            RefreshFiles();
            ShowSimpleNotification("打印快传提示", "文件已刷新完成，请点击查看");
        }

        /// <summary>
        /// Merges overlapping requests: any number of calls during a running fetch set refreshAgain
        /// once, giving exactly one extra fetch after success. The failure callback clears
        /// refreshing but leaves refreshAgain set, so the extra fetch is deferred until a later
        /// successful fetch.
        /// </summary>
        private async void RefreshFiles()
        {
            if (refreshing == true)
            {

                Console.WriteLine("刷新中。。。。。    return  ");
                refreshAgain = true;
                return;
            }

            refreshing = true;
            HttpUtils.Instance.Get<List<MyFileInfo>>(API.get_my_target_files, null, async (data) =>
            {
                Console.WriteLine("发送请求查询扫描状态 成功：======" + JsonUtil.toJson(data));
                // A null or empty list skips saving but still clears the busy flag and honours a
                // pending re-run.
                if (data != null && data.Count > 0)
                {
                    await CheckCacheAndSaveFilesAsync(data);
                }

                refreshing = false;
                if (refreshAgain)
                {
                    refreshAgain = false;
                    RefreshFiles();
                }
            }, (status, msg) =>
            {
                refreshing = false;
               Console.WriteLine("发送请求查询扫描状态 失败：" + msg);
            });
        }
        /// <summary>
        /// 回调保存文件
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private async Task CheckCacheAndSaveFilesAsync(List<MyFileInfo> data)
        {
            // Items are handled one after another; an exception for one item is logged and the
            // loop moves on to the next.
            foreach (var item in data)
            {
                try
                {
                    string file_url = item.file_url;
                    string cacheKey = GetFileCacheKey(file_url);
                    string cachePath = PathCacheStore.Instance.Get(cacheKey);
                    // No cached path downloads the file. A cached path whose file exists is
                    // skipped. A cached path whose file is gone downloads again only when
                    // SystemConfig.isDownloadAgain allows it.
                    if (TextUtils.isEmpty(cachePath))
                    {
                      Console.WriteLine("cechePath为空，缓存路径为空，没有下载过，去下载");
                        await DownloadFileAsync(item);
                    }
                    else
                    {
                        if (File.Exists(cachePath))
                        {
                           Console.WriteLine("cechePath不为空，文件下载过，文件存在，不用下载");

                        }
                        else
                        {
                           Console.WriteLine("cechePath不为空，文件下载过但是被删除了  isDownloadAgain = "+ SystemConfig.isDownloadAgain());
                            if (SystemConfig.isDownloadAgain())
                            {
                                await DownloadFileAsync(item);
                            }
                        }

                    }
                }
                catch (Exception e)
                {
                   Console.WriteLine("Exception"+e.Message);
                }
            }
          
           
        }
        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private async Task DownloadFileAsync(MyFileInfo info)
        {
            string signUrl =  COSUtil.Instance.GeneratePresignedURL(info.file_url);
          Console.WriteLine("signUrl  ==  " + signUrl);


            string saveDir = SystemConfig.getFileSaveDirPath();
            // Path.Combine returns file_name unchanged when it is rooted, and ".." parts survive
            // combining, so the containment check below is what keeps the target inside saveDir.
            string filePath = Path.Combine(saveDir, info.file_name);
           Console.WriteLine("filePath  ==  "+filePath);
            if (!IsInsideFolder(saveDir, filePath))
            {
                Console.WriteLine("文件名不在保存目录内，跳过下载：" + info.file_name);
                return;
            }

            //  下载
            await FileUtils.DownloadFileAsync(signUrl, filePath);
            // 存储文件路径到缓存
            if (File.Exists(filePath))
            {
              Console.WriteLine("文件存在，文件保存成功");
                string cacheKey = GetFileCacheKey(info.file_url);
                PathCacheStore.Instance.Set(cacheKey, filePath);
            }

        }

        /// <summary>
        /// Both paths are resolved to full form first. A trailing separator is added so "C:\save"
        /// does not match "C:\saved\a.txt", and the length check rejects the folder itself.
        /// Example: "C:\save\..\x.txt" resolves to "C:\x.txt" and is rejected. Comparison ignores
        /// case.
        /// </summary>
        private static bool IsInsideFolder(string baseDir, string path)
        {
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(path);
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase) && full.Length > baseFull.Length;
        }

        /// <summary>
        /// The same URL always yields the same key, and both the cache lookup and the cache write
        /// after download use it.
        /// </summary>
        private string GetFileCacheKey(string file_url)
        {
            return "file_" + MD5Utils.md5(file_url);
        }
    }
}
