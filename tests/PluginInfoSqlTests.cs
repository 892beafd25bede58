/*
 * Runs the plug-in information and database helpers inside the toolset with the sample module
 * open. The first test checks the names and versions reported by two assemblies. It then switches
 * the plug-in's flag variable and hak on and off in the module. The second test runs statements
 * through SQLExecDirect on a freshly prefixed table. It checks which errors reach the user as
 * message boxes and that failing statements leave no extra server sessions.
 */
extern alias lib;
using System.IO;
using System.Linq;
using lib::syvevia;
using NWN2Toolset;
using Xunit;

namespace Tests
{
    public class PluginInfoSqlTests
    {
        // L9: the assembly's name and version; the plug-in is switched on and off in the module once.
        [Fact]
        public void PluginIsNamedAndSwitchedOnAndOff()
        {
            Ui.Run(() =>
            {
                NWN2ToolsetMainForm main = Ui.OpenSampleModule();
                Assert.Equal(new[] { "syvevia", "1.0", "1.0.0.0" }, new[] { PluginInfo.GetPluginName(), PluginInfo.GetPluginVersionMajMin(), PluginInfo.GetPluginVersion() });
                // The type reached through global:: and the one under the lib alias report
                // different names and versions.
                Assert.Equal(new[] { "Rendalio_Teleport_Plugin", "2.1" }, new[] { global::syvevia.PluginInfo.GetPluginName(), global::syvevia.PluginInfo.GetPluginVersionMajMin() });

                PluginInfo.SetPluginActive("LEG_TELE_Active", "leg_tele.hak", true);
                // Switching on twice leaves one hak entry and the flag at 1, so the call can
                // repeat without duplicates.
                PluginInfo.SetPluginActive("LEG_TELE_Active", "leg_tele.hak", true);
                Assert.Equal("1", ModAreaVars.GetModuleVariable(main.Module.ModuleInfo, "LEG_TELE_Active", "Integer"));
                Assert.Equal(new[] { "leg_tele.hak" }, main.Module.ModuleInfo.HakPaks.Select(h => h.FileName));
                ModAreaVars.UpdateModuleVariable(main.Module.ModuleInfo, "LEG_TELE_Active", "Integer", "0");
                // With the flag already present at 0 and an empty hak name, switching on leaves
                // the stored 0 as it is.
                PluginInfo.SetPluginActive("LEG_TELE_Active", "", true);
                Assert.Equal("0", ModAreaVars.GetModuleVariable(main.Module.ModuleInfo, "LEG_TELE_Active", "Integer"));
                // Switching off removes the flag variable, which then reads back empty, removes
                // the hak and sets the loaded hak count to 0.
                PluginInfo.SetPluginActive("LEG_TELE_Active", "leg_tele.hak", false);
                Assert.Equal("", ModAreaVars.GetModuleVariable(main.Module.ModuleInfo, "LEG_TELE_Active", "Integer"));
                Assert.Empty(main.Module.ModuleInfo.HakPaks);
                Assert.Equal(0, main.Module.ModuleInfo.HakPaksLoaded);
            });
        }

        // L11: one command on the configured database; the error numbered iIgnore is not shown, others are.
        [Fact]
        public void SqlCommandRunsAndHidesOnlyTheIgnoredError()
        {
            string table = Db.NewPrefix() + "_sql";
            Ui.Run(() =>
            {
                Ui.OpenSampleModule();
                Assert.Empty(Ui.AnswerMessages(() => SQLConnect.SQLExecDirect("CREATE TABLE `" + table + "` (id int PRIMARY KEY)")));
                Assert.Empty(Ui.AnswerMessages(() => SQLConnect.SQLExecDirect("INSERT INTO `" + table + "` VALUES (1)")));
                // The optional second argument is an error number to hide. The repeated insert
                // shows nothing when 1062 is passed, but shows its 1062 message when another
                // number or none is given.
                Assert.Empty(Ui.AnswerMessages(() => SQLConnect.SQLExecDirect("INSERT INTO `" + table + "` VALUES (1)", 1062)));
                Assert.StartsWith("Error: Error 1062 has occurred", Ui.AnswerMessages(() => SQLConnect.SQLExecDirect("INSERT INTO `" + table + "` VALUES (1)", 1146)).Single());
                Assert.StartsWith("Error: Error 1062 has occurred", Ui.AnswerMessages(() => SQLConnect.SQLExecDirect("INSERT INTO `" + table + "` VALUES (1)")).Single());
                // Only the first insert stored a row; each repeat failed.
                Assert.Equal(new[] { "1" }, Db.Column("SELECT id FROM `" + table + "`"));
                // A failed command gives its connection back: the server holds no more connections after three of them.
                string connections = "SELECT COUNT(*) FROM information_schema.PROCESSLIST WHERE USER = 'leg'";
                int before = int.Parse(Db.Column(connections).Single());
                for (int i = 0; i < 3; i++)
                    SQLConnect.SQLExecDirect("INSERT INTO `" + table + "` VALUES (1)", 1062);
                Assert.InRange(int.Parse(Db.Column(connections).Single()), 0, before);
                // ConString must begin with the server, port and database settings the tests use.
                Assert.StartsWith("SERVER=127.0.0.1;PORT=3307;DATABASE=leg_sample;", new SQLConnect().ConString);
            });
            // The table is removed through the test's own Db helper rather than through
            // SQLConnect.
            Db.Exec("DROP TABLE `" + table + "`");
        }
    }
}
