/*
 * Shared test plumbing: Ui runs window code on its own thread, opens a module copy, loads the
 * plug-in and answers message boxes; FormExtensions finds controls by name; Db runs SQL against
 * the sample module's MySQL database and handles per-test table prefixes. Parallel runs are off,
 * so only one test at a time uses Application.OpenForms, the toolset host and the database.
 */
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
                    // Every form left open is disposed, even after a failure, so the next test's
                    // Single and SingleOrDefault lookups over OpenForms see none of them.
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                        open.Dispose();
                }
            });
            // Windows Forms controls and dialogs need a single-threaded apartment, and it must be
            // set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            // The failure is thrown again on the calling thread, with its full text, so the test
            // runner sees it.
            if (failure != null)
                throw new Exception(failure.ToString(), failure);
        }

        /// <summary>Copies the sample module to a new folder and opens it in the toolset stand-in.</summary>
        public static NWN2ToolsetMainForm OpenSampleModule()
        {
            // Each call gets its own temp folder named with 8 hex digits of a new GUID, so module
            // copies never share files.
            string folder = Path.Combine(Path.GetTempPath(), "legtest_" + Guid.NewGuid().ToString("N").Substring(0, 8), "sample");
            Directory.CreateDirectory(folder);
            // Only the top-level files of the module folder beside the test binaries are copied.
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "module")))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            return ToolsetHost.Host.OpenModule(folder);
        }

        public static INWN2Plugin LoadPlugin()
        {
            // Single fails unless exactly one plug-in is found in the test folder.
            return ToolsetHost.Host.LoadPlugins(AppDomain.CurrentDomain.BaseDirectory, new ToolsetHost.Host()).Single();
        }

        /// <summary>
        /// Calls the action and answers every message box it shows with its first button; gives
        /// the caption and text of each one.
        /// </summary>
        public static List<string> AnswerMessages(Action action)
        {
            List<string> messages = new List<string>();
            // A Windows Forms timer ticks through this thread's message loop, which a modal
            // message box keeps running while the action waits on it.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    // The text comes from a private field by reflection; when that field is absent
                    // only the caption is kept.
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    messages.Add(box.Text + ": " + (text == null ? "" : text.GetValue(box)));
                    box.DialogResult = DialogResult.OK;
                    box.Close();
                }
            };
            timer.Start();
            // The timer is stopped and disposed even when the action throws.
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return messages;
        }
    }
}

namespace Tests
{
    public static class FormExtensions
    {
        public static T Get<T>(this Form form, string name) where T : Control
        {
            // Find searches every nested control; Single throws when the name is missing or
            // repeated, and the cast throws on a wrong type.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>The plug-in form that is open.</summary>
        public static Form OpenPluginForm()
        {
            // Throws unless exactly one open form has a type in the plug-in's namespace.
            return Application.OpenForms.Cast<Form>().Single(f => f.GetType().Namespace == "Rendalio_Teleport_Plugin");
        }
    }

    /// <summary>The database of the sample module's leg_master.ini.</summary>
    public static class Db
    {
        /// <summary>
        /// Every Db call opens a new connection with these settings and closes it after its one
        /// statement.
        /// </summary>
        public const string ConString = "SERVER=127.0.0.1;PORT=3307;DATABASE=leg_sample;UID=leg;PASSWORD=legpass;";

        public static void Exec(string sql)
        {
            using (MySql.Data.MySqlClient.MySqlConnection conn = new MySql.Data.MySqlClient.MySqlConnection(ConString))
            {
                conn.Open();
                new MySql.Data.MySqlClient.MySqlCommand(sql, conn).ExecuteNonQuery();
            }
        }

        /// <summary>The first column of each row.</summary>
        public static List<string> Column(string sql)
        {
            List<string> values = new List<string>();
            using (MySql.Data.MySqlClient.MySqlConnection conn = new MySql.Data.MySqlClient.MySqlConnection(ConString))
            {
                conn.Open();
                using (MySql.Data.MySqlClient.MySqlDataReader reader = new MySql.Data.MySqlClient.MySqlCommand(sql, conn).ExecuteReader())
                    while (reader.Read())
                        values.Add(Convert.ToString(reader.GetValue(0)));
            }
            return values;
        }

        public static List<string> Tables(string prefix)
        {
            // The escaped underscore matches a literal "_", so prefix t1234567890 finds
            // t1234567890_portals and not tables whose names merely start with the prefix.
            return Column("SHOW TABLES LIKE '" + prefix + "\\_%'");
        }

        public static List<string> Columns(string table)
        {
            return Column("SHOW COLUMNS FROM `" + table + "`");
        }

        /// <summary>A table prefix no other test uses.</summary>
        public static string NewPrefix()
        {
            // "t" plus 10 hex digits, so a prefix always starts with a letter.
            return "t" + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        public static void DropTables(params string[] prefixes)
        {
            // Every table found for each prefix is dropped; a prefix with no tables does nothing.
            foreach (string prefix in prefixes)
                foreach (string table in Tables(prefix))
                    Exec("DROP TABLE `" + table + "`");
        }
    }
}
