using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SOLBENEX.Tests
{
    /// <summary>Starts Form1 as Program does and reaches its private members.</summary>
    static class Harness
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Settings from their defaults, then the window created and shown (Load runs).</summary>
        public static Form1 Start(Action<Properties.Settings> settings = null)
        {
            _ = Properties.Settings.Default.D_DxfX;   // Mono's Reset only resets what was loaded: load first
            Properties.Settings.Default.Reset();
            settings?.Invoke(Properties.Settings.Default);
            var form = new Form1();
            form.Show();
            System.Threading.SynchronizationContext.SetSynchronizationContext(new ThreadContext(form));
            return form;
        }

        /// <summary>Texts of the message boxes the program showed during the last Sta run.</summary>
        public static readonly System.Collections.Generic.List<string> Messages = new System.Collections.Generic.List<string>();

        /// <summary>The button a message box is answered with (reset to OK by each Sta run).</summary>
        public static DialogResult Answer = DialogResult.OK;

        /// <summary>Runs a test body on an STA thread, as WinForms code runs in the program; a
        /// message box the program shows is recorded in Messages and answered with Answer.</summary>
        public static void Sta(Action body)
        {
            Exception error = null;
            Messages.Clear();
            var thread = new System.Threading.Thread(() =>
            {
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                        if (f.GetType().Name == "MessageBoxForm")
                        {
                            Messages.Add((string)f.GetType().GetField("msgbox_text", Any).GetValue(f));
                            f.DialogResult = Answer;
                            break;
                        }
                };
                timer.Start();
                try { body(); } catch (Exception e) { error = e; }
                timer.Dispose();
            });
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            thread.Join();
            Answer = DialogResult.OK;
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        }

        // Mono's WindowsFormsSynchronizationContext posts to the first UI thread of the process, which
        // an earlier test has ended: what a BackgroundWorker posts goes to this test's thread instead.
        class ThreadContext : System.Threading.SynchronizationContext
        {
            readonly Control c;
            public ThreadContext(Control c) { this.c = c; }
            public override void Post(System.Threading.SendOrPostCallback d, object s) => c.BeginInvoke(d, new[] { s });
            public override void Send(System.Threading.SendOrPostCallback d, object s) => c.Invoke(d, new[] { s });
        }

        public static T Get<T>(object target, string name)
        {
            Type t = target as Type ?? target.GetType();
            object obj = target is Type ? null : target;
            FieldInfo f = t.GetField(name, Any);
            if (f != null) return (T)f.GetValue(obj);
            return (T)t.GetProperty(name, Any).GetValue(obj);
        }

        public static void Set(object target, string name, object value)
        {
            Type t = target as Type ?? target.GetType();
            t.GetField(name, Any).SetValue(target is Type ? null : target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            Type t = target as Type ?? target.GetType();
            try { return t.GetMethod(name, Any).Invoke(target is Type ? null : target, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>Runs a handler as the designer wired it.</summary>
        public static void Click(object form, string handler) => Call(form, handler, form, EventArgs.Empty);

        public static T Control<T>(Form1 form, string name) where T : Control => Get<T>(form, name);
    }
}
