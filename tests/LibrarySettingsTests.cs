/*
 * Checks the settings classes that read the plug-in's ini files from the opened module's folder.
 * Each check writes or edits a file first and then builds a new config object to read it; a
 * property is null when its line is absent. The master, teleport and quest values come from the
 * sample module's own files before anything is overwritten. Quest settings can also come from a
 * file in the working folder named with the module tag, once the module's file is deleted.
 */
extern alias lib;
using System;
using System.Linq;
using System.IO;
using lib::syvevia;
using NWN2Toolset;
using Xunit;

namespace Tests
{
    public class LibrarySettingsTests
    {
        private static void Write(NWN2ToolsetMainForm main, string file, params string[] lines)
        {
            // Replaces the whole file, so only the given lines remain.
            File.WriteAllLines(Path.Combine(main.Module.Repository.DirectoryName, file), lines);
        }

        // L1: each settings class reads its ini from the module folder, by line position.
        [Fact]
        public void SettingsAreReadFromTheModuleFolder()
        {
            Ui.Run(() =>
            {
                NWN2ToolsetMainForm main = Ui.OpenSampleModule();
                MasterConfig master = new MasterConfig();
                // TimeActive is null because the sample master file has no line for it.
                Assert.Equal(new[] { "1.9", "127.0.0.1", "3307", "leg_sample", "leg", "legpass", "leg_pc", "TRUE", "TRUE", "TRUE", "FALSE", null },
                    new[] { master.Version, master.Server, master.Port, master.Database, master.Uid, master.Password, master.PCTablePrefix, master.InfoActive,
                        master.QuestActive, master.TeleportActive, master.CampaignLevel, master.TimeActive });

                TeleportConfig tele = new TeleportConfig();
                Assert.Equal(new[] { "2.1", "leg_tele", "wp_arrival", "TRUE", "TRUE", "10", "FALSE" },
                    new[] { tele.Version, tele.TeleDBPrefix, tele.EntryWP, tele.SaveCamps, tele.ServerToServer, tele.BindResetMins, tele.SkywingsServerVault });
                QuestConfig quest = new QuestConfig();
                // OrganizeBlueprints is null from the sample quest file.
                Assert.Equal(new[] { "leg_quest", "25", "FALSE", null }, new[] { quest.QuestDBPrefix, quest.MaxQuests, quest.JournalOverride, quest.OrganizeBlueprints });

                Write(main, "leg_banter.ini", "VERSION=1.2", "MESSAGE=Hello", "DELAY=30", "DBPREFIX=leg_banter");
                BanterConfig banter = new BanterConfig();
                Assert.Equal(new[] { "Hello", "30", "leg_banter" }, new[] { banter.BanterMessage, banter.DelayTime, banter.BanterDBPrefix });
                Write(main, "leg_ai.ini", "VERSION=1.0", "NOPLOT=TRUE");
                Assert.Equal("TRUE", new AIConfig().NoPlot);
                Write(main, "leg_loot.ini", "VERSION=1.0", "DBPREFIX=leg_loot", "ITEMLEVELS=TRUE", "NOMODTREASURE=FALSE", "LOOTONDEATH=TRUE");
                LootConfig loot = new LootConfig();
                Assert.Equal(new[] { "leg_loot", "TRUE", "FALSE", "TRUE" }, new[] { loot.LootDBPrefix, loot.ItemLevels, loot.NoModTreasure, loot.LootOnDeath });
                Write(main, "leg_info.ini", "VERSION=1.0", "DBPREFIX=leg_info", "CRIERCOUNT=4");
                InfoConfig info = new InfoConfig();
                Assert.Equal(new[] { "leg_info", "4" }, new[] { info.InfoDBPrefix, info.CrierCount });
                LibraryBlueprintTests.WriteCraftSettings(main, "FALSE");
                CraftConfig craft = new CraftConfig();
                Assert.Equal(new[] { "leg_craft", "5", "FALSE", "TRUE", "5", "FALSE", "TRUE" },
                    new[] { craft.CraftDBPrefix, craft.MinLearnChance, craft.CheckAllClasses, craft.TrainingBooks, craft.ExcepLimit, craft.CampaignBlue, craft.ReOrg });
                Write(main, "leg_spawn.ini", "VERSION=1.9", "COMMON=50", "UNCOMMON=30", "RARE=10", "VERYRARE=5", "ULTRACOMMON=90", "LEGENDARY=1",
                    "VERYCOMMON=70", "VERYUNCOMMON=20", "VERYLEGENDARY=1", "ULTRAUNCOMMON=15", "ULTRARARE=2", "ULTRALEGENDARY=1", "INDOOR=10", "OUTDOOR=20", "TOOLUSE=6");
                SpawnConfig spawn = new SpawnConfig();
                Assert.Equal(new[] { "50", "30", "1", null, null }, new[] { spawn.FreqCommon, spawn.FreqUncommon, spawn.FreqUltraLegendary, spawn.IndoorProximity, spawn.ToolUseTime });
            });
        }

        // Files without a version line or without the optional trailing lines; the fallback file in the working folder; no file at all.
        [Fact]
        public void OptionalLinesFallbackFileAndMissingFile()
        {
            Ui.Run(() =>
            {
                NWN2ToolsetMainForm main = Ui.OpenSampleModule();
                // With the last two lines missing, BindResetMins and the last property are null;
                // the empty ENTRYWP value doesn't shift later lines.
                Write(main, "leg_tele.ini", "VERSION=1.0", "DBTELETPREFIX=old", "ENTRYWP=", "SAVECAMPS=FALSE", "SERVERTOSERVER=TRUE");
                TeleportConfig tele = new TeleportConfig();
                Assert.Equal(new[] { "old", "TRUE", null, null }, new[] { tele.TeleDBPrefix, tele.ServerToServer, tele.BindResetMins, tele.SkywingsServerVault });
                Write(main, "leg_loot.ini", "leg_loot2", "TRUE", "FALSE", "TRUE");
                LootConfig loot = new LootConfig();
                Assert.Equal(new[] { "leg_loot2", "leg_loot2", "TRUE" }, new[] { loot.Version, loot.LootDBPrefix, loot.ItemLevels });
                string master = Path.Combine(main.Module.Repository.DirectoryName, "leg_master.ini");
                // Keeping 17 lines drops the campaign line only: TeleportActive is still read and
                // CampaignLevel is null.
                File.WriteAllLines(master, File.ReadAllLines(master).Take(17));
                MasterConfig noCampaignLine = new MasterConfig();
                Assert.Equal(new[] { "1.9", "TRUE", null }, new[] { noCampaignLine.Version, noCampaignLine.TeleportActive, noCampaignLine.CampaignLevel });
                LibraryBlueprintTests.WriteCraftSettings(main, "FALSE");
                string craft = Path.Combine(main.Module.Repository.DirectoryName, "leg_craft.ini");
                // Thirteen lines end at MAXSUCCESS, so ExcepLimit and CampaignBlue are null.
                File.WriteAllLines(craft, File.ReadAllLines(craft).Take(13));
                CraftConfig noExceptionLine = new CraftConfig();
                Assert.Equal(new[] { "90", null, null }, new[] { noExceptionLine.MaxSuccess, noExceptionLine.ExcepLimit, noExceptionLine.CampaignBlue });
                // The version line is dropped and the host is renamed, so "dbhost" appears as both
                // Version and Server, as with the loot file.
                File.WriteAllLines(master, File.ReadAllLines(master).Skip(1).Take(16).Select(l => l.Replace("127.0.0.1", "dbhost")));
                MasterConfig noVersion = new MasterConfig();
                Assert.Equal(new[] { "dbhost", "dbhost", "TRUE", null }, new[] { noVersion.Version, noVersion.Server, noVersion.TeleportActive, noVersion.CampaignLevel });

                File.Delete(Path.Combine(main.Module.Repository.DirectoryName, "leg_quest.ini"));
                // With the module's file gone and no fallback yet, the prefix is null.
                Assert.Null(new QuestConfig().QuestDBPrefix);
                string fallback = "leg_quest_" + ModuleInfo.GetModuleTag() + ".ini";
                // The fallback file is written to the working folder under the module's tag and
                // deleted in finally.
                File.WriteAllLines(fallback, new[] { "VERSION=1.0", "DBQUESTPREFIX=fallback_quest", "MAXQUESTS=9", "DEEDSHOUTS=TRUE", "QUESTICONS=TRUE", "JOURNALOVERRIDE=TRUE" });
                try
                {
                    Assert.Equal("fallback_quest", new QuestConfig().QuestDBPrefix);
                }
                finally
                {
                    File.Delete(fallback);
                }
            });
        }

        // The plug-in's own build of the library is version 2.1, so SpawnConfig reads the lines it gates on 1.81 and 1.86.
        [Fact]
        public void SpawnSettingsFollowTheBuildingPluginsVersion()
        {
            Ui.Run(() =>
            {
                NWN2ToolsetMainForm main = Ui.OpenSampleModule();
                Write(main, "leg_spawn.ini", "VERSION=1.9", "COMMON=50", "UNCOMMON=30", "RARE=10", "VERYRARE=5", "ULTRACOMMON=90", "LEGENDARY=1",
                    "VERYCOMMON=70", "VERYUNCOMMON=20", "VERYLEGENDARY=1", "ULTRAUNCOMMON=15", "ULTRARARE=2", "ULTRALEGENDARY=1", "INDOOR=10", "OUTDOOR=20", "TOOLUSE=6");
                // global:: selects the plug-in's own SpawnConfig rather than the lib-aliased one.
                global::syvevia.SpawnConfig spawn = new global::syvevia.SpawnConfig();
                Assert.Equal(new[] { "10", "20", "6" }, new[] { spawn.IndoorProximity, spawn.OutdoorProximity, spawn.ToolUseTime });
            });
        }
    }
}
