using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The tests share the web proxy setting and the registry, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenneBex.Tests
{
    /// <summary>
    /// A copy of the stand-in's sample data served on a free port of 127.0.0.1, with the
    /// program's downloads sent through it, and an empty folder for the program to write into.
    /// </summary>
    public sealed class Feed : IDisposable
    {
        public readonly string Data = NewFolder();
        public readonly string Folder = NewFolder();
        public readonly string AmiBroker;
        readonly FeedServer.FeedServer server;

        public Feed()
        {
            string source = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(source, "stubs")))
                source = Path.GetDirectoryName(source.TrimEnd('/'));
            source = Path.Combine(source, "stubs", "FeedServer", "data");
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string copy = Data + file.Substring(source.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            AmiBroker = Folder + "/AmiBroker";
            Directory.CreateDirectory(AmiBroker);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = FeedServer.FeedServer.Start(Data, port);
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "rennebex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        // A main window as the sign-in opens it; with no checksum its session check stays idle.
        public DataFeedForm MainForm()
        {
            var form = new DataFeedForm(new LoginForm(), "", "Nguyễn Văn Demo", "31/12/2027");
            Priv.Set(form, "FILE_LOG", Folder + "/log.data");
            return form;
        }

        public void Dispose() { server.Stop(); }
    }

    /// <summary>A thread with a message loop, for forms that are shown and called from other threads.</summary>
    public sealed class Ui : IDisposable
    {
        Form marshal;
        readonly Thread thread;

        public Ui()
        {
            var ready = new ManualResetEvent(false);
            thread = new Thread(() =>
            {
                marshal = new Form();
                var handle = marshal.Handle;
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
        }

        public T Run<T>(Func<T> action) { return (T)marshal.Invoke(action); }

        public void Dispose() { marshal.BeginInvoke((MethodInvoker)Application.ExitThread); }
    }

    /// <summary>Reaches the members that the program keeps private.</summary>
    public static class Priv
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object target, string name) { return (T)target.GetType().GetField(name, All).GetValue(target); }

        public static void Set(object target, string name, object value) { target.GetType().GetField(name, All).SetValue(target, value); }

        public static object Call(object target, string name, params object[] args) { return target.GetType().GetMethod(name, All).Invoke(target, args); }

        public static T Control<T>(Control form, string name) where T : Control { return (T)form.Controls.Find(name, true)[0]; }

        // Waits up to the given seconds for the condition.
        public static bool Within(double seconds, Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Thread.Sleep(100);
            }
            return true;
        }
    }
}
