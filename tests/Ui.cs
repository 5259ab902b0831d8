using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using printtransfer.http.bean;
using printtransfer.utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace printtransfer.Tests
{
    /// <summary>
    /// Runs the program's forms on one thread with a message loop, as Program.Main does,
    /// against stubs/server at PRINTTRANSFER_BASE_URL.
    /// </summary>
    static class Ui
    {
        static readonly Control marshal;

        static Ui()
        {
            Control control = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                control = new Control();
                control.CreateControl();
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            marshal = control;
        }

        public static T Run<T>(Func<T> func) => (T)marshal.Invoke(func);

        public static void Run(Action action) => marshal.Invoke(action);

        public static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !Run(condition); i++)
                Thread.Sleep(100);
            Assert.True(Run(condition));
        }

        // a form's own handler or field, as its events reach it
        public static object Call(object form, string method, params object[] args) =>
            form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);

        public static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        // logs in by the QR code, the phone's scan done by opening its link
        public static void LogIn()
        {
            if (!TextUtils.isEmpty(SystemConfig.getAccessToken()))
                return;
            LoginForm login = Run(() => { LoginForm.Instance.Show(); return LoginForm.Instance; });
            WaitFor(() => Field<ScanInfo>(login, "scanInfo") != null);
            new WebClient().DownloadString(Field<ScanInfo>(login, "scanInfo").scan_code_url);
            WaitFor(() => !login.Visible && FloatingBallForm.Instance.Visible);
        }

        // a customer's phone sends a file to the shop
        public static void SendFile(string name, string text) =>
            new WebClient().UploadData(Environment.GetEnvironmentVariable("PRINTTRANSFER_BASE_URL") + "/cos/" + Uri.EscapeDataString(name), "PUT", Encoding.UTF8.GetBytes(text));

        // the refresh button, and the wait for its downloads
        public static void Refresh(FloatingBallForm form)
        {
            Run(() => Call(form, "buttonRefresh_Click", null, EventArgs.Empty));
            WaitFor(() => !Field<bool>(form, "refreshing"));
        }

        public static string SavedFile(string name) => Path.Combine(SystemConfig.getFileSaveDirPath(), name);
    }
}
