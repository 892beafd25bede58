using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NWN2Toolset;
using NWN2Toolset.Plugins;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Runs a test's window work on its own thread, as the toolset's UI thread would.</summary>
    public static class Ui
    {
        public static void Run(Action action)
        {
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception ex) { failure = ex; }
                finally
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                        open.Dispose();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
                throw new Exception(failure.Message, failure);
        }

        /// <summary>Copies the sample module to a new folder and opens it in the toolset stand-in.</summary>
        public static NWN2ToolsetMainForm OpenSampleModule()
        {
            string folder = Path.Combine(Path.GetTempPath(), "legtest_" + Guid.NewGuid().ToString("N").Substring(0, 8), "sample");
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "module")))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            return ToolsetHost.Host.OpenModule(folder);
        }

        public static INWN2Plugin LoadPlugin()
        {
            return ToolsetHost.Host.LoadPlugins(AppDomain.CurrentDomain.BaseDirectory, new ToolsetHost.Host()).Single();
        }

        /// <summary>
        /// Calls the action and answers every message box it shows with its first button; gives
        /// the caption and text of each one.
        /// </summary>
        public static List<string> AnswerMessages(Action action)
        {
            List<string> messages = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    messages.Add(box.Text + ": " + (text == null ? "" : text.GetValue(box)));
                    box.DialogResult = DialogResult.OK;
                    box.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return messages;
        }
    }
}
