/*
 * Tests the script helpers against the sample module's folder, writing small .nss files there
 * through Script. The first test fills creature event scripts with handler scripts or generated
 * wrappers. After leg_master.ini sets AIACTIVE to TRUE, it expects the AI scripts and the stock
 * defaults instead. The second test finds scripts in the stock archive, the module and an active
 * campaign, matches a regular expression against a script's text, and sets area enter and exit
 * scripts. Edits to leg_master.ini are made between calls, and the campaign setting is set back
 * afterward.
 */
extern alias lib;
using System.IO;
using System.Linq;
using lib::syvevia;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Campaign;
using NWN2Toolset.NWN2.Views;
using OEIShared.IO;
using Xunit;

namespace Tests
{
    public class ScriptsTests
    {
        /// <summary>
        /// Writes a main function holding one statement to name.nss in the repository's folder. It
        /// returns the repository's entry for that file, which the tests assign as an event script.
        /// </summary>
        private static IResourceEntry Script(DirectoryResourceRepository repository, string name, string body = "SpeakString(\"hi\");")
        {
            File.WriteAllLines(Path.Combine(repository.DirectoryName, name + ".nss"), new[] { "void main()", "{", "    " + body, "}" });
            return repository.FindResource(new OEIShared.Utils.OEIResRef(name), OEIShared.Utils.BWResourceTypes.GetResourceType("nss"));
        }

        // L7: creature event scripts become the handler scripts or wrappers around the ones they had.
        [Fact]
        public void CreatureEventScriptsAreWrappedOrSet()
        {
            Ui.Run(() =>
            {
                NWN2ToolsetMainForm main = Ui.OpenSampleModule();
                DirectoryResourceRepository module = main.Module.Repository;
                foreach (string handler in new[] { "leg_all_masterdeath", "leg_all_masterperception", "leg_all_masterheartbeat", "leg_all_masterspawn" })
                    Script(module, handler);
                NWN2CreatureBlueprint mob = new NWN2CreatureBlueprint
                {
                    OnDeath = Script(module, "mob_death"),
                    OnHeartbeat = Script(module, "mob_beat", "ExecuteScript(\"leg_all_masterheartbeat\", OBJECT_SELF);"),
                    OnSpawnIn = Script(module, "lg_spn_old"),
                };
                // An empty event gets the handler itself, as OnPerception shows, and a script
                // already there is wrapped in a new lg_dth_ script that calls the handler.
                // mob_beat, which already runs its handler, and lg_spn_old are left as they are.
                Scripts.UpdateCreatureScripts(mob);
                Assert.Equal(new[] { "lg_dth_mob_death", "leg_all_masterperception", "mob_beat", "lg_spn_old" },
                    new[] { mob.OnDeath, mob.OnPerception, mob.OnHeartbeat, mob.OnSpawnIn }.Select(s => s.ToString()));
                Assert.Contains("\tExecuteScript(\"leg_all_masterdeath\", OBJECT_SELF);", File.ReadAllLines(Path.Combine(module.DirectoryName, "lg_dth_mob_death.nss")));
                // The wrapper is listed in the palette and added to the module's scripts exactly
                // once, while the wrapped original is not listed.
                Assert.True(Scripts.ScriptExistsInPallete("lg_dth_mob_death"));
                Assert.False(Scripts.ScriptExistsInPallete("mob_death"));
                Assert.Equal(1, main.Module.Scripts.Count(s => s.Name == "lg_dth_mob_death"));
                Assert.False(Scripts.CheckMobUsingRendalioAI(mob));

                string master = Path.Combine(module.DirectoryName, "leg_master.ini");
                // With AIACTIVE=TRUE a second update replaces events with the leg_ai_ scripts,
                // even the earlier wrapper. Events without one get stock x2_def_ scripts from the
                // game archive, so OnBlocked's repository is NWN2ScriptsRepository.
                File.WriteAllText(master, File.ReadAllText(master).Replace("AIACTIVE=FALSE", "AIACTIVE=TRUE"));
                foreach (string ai in new[] { "leg_ai_ondeath", "leg_ai_ondamaged", "leg_ai_onendofround", "leg_ai_onheartbeat", "leg_ai_onperception", "leg_ai_onattacked", "leg_ai_onspawn", "leg_ai_onspellcastat" })
                    Script(module, ai);
                Scripts.UpdateCreatureScripts(mob);
                Assert.Equal(new[] { "x2_def_onblocked", "leg_ai_ondeath", "x2_def_rested", "leg_ai_onspawn" }, new[] { mob.OnBlocked, mob.OnDeath, mob.OnRested, mob.OnSpawnIn }.Select(s => s.ToString()));
                Assert.Same(Scripts.NWN2ScriptsRepository, mob.OnBlocked.Repository);
                Assert.True(Scripts.CheckMobUsingRendalioAI(mob));
            });
        }

        // Script look-ups in an archive, the campaign and the module; a pattern test; area event scripts.
        [Fact]
        public void ScriptsAreFoundInArchiveCampaignAndModuleAndAttachedToAreas()
        {
            Ui.Run(() =>
            {
                NWN2ToolsetMainForm main = Ui.OpenSampleModule();
                DirectoryResourceRepository module = main.Module.Repository;
                Assert.Equal("x2_def_userdef", Scripts.GetScriptResource("x2_def_userdef", Scripts.NWN2ScriptsRepository).ToString());
                Assert.Null(Scripts.GetScriptResource("nope", Scripts.NWN2ScriptsRepository));
                // A null repository throws IOException rather than returning null.
                Assert.Throws<IOException>(() => Scripts.GetScriptResource("x", (IResourceRepository)null));
                // The pattern is a regular expression matched against the script's text, so the
                // bracket is escaped.
                Assert.True(Scripts.CheckScriptPattern(Script(module, "talker", "ActionSpeak(42);"), "Speak\\(4"));
                Assert.False(Scripts.CheckScriptPattern(Script(module, "quiet"), "ActionSpeak"));

                string master = Path.Combine(module.DirectoryName, "leg_master.ini");
                File.WriteAllText(master, File.ReadAllText(master).Replace("CAMPAIGNLEVEL=FALSE", "CAMPAIGNLEVEL=TRUE"));
                // With CAMPAIGNLEVEL=TRUE but no active campaign, look-ups still resolve to the
                // module.
                Assert.Equal(module, Scripts.GetScriptResource("talker").Repository);
                NWN2Campaign campaign = new NWN2Campaign("camp", Path.Combine(module.DirectoryName, "..", "campaign"));
                NWN2CampaignManager.Instance.ActiveCampaign = campaign;
                try
                {
                    // Once the campaign holds its own talker, that copy wins over the module's,
                    // while quiet, present only in the module, still resolves there.
                    Script(campaign.Repository, "talker");
                    Assert.Equal(campaign.Repository, Scripts.GetScriptResource("talker").Repository);
                    Assert.Equal(campaign.Repository, Scripts.GetGameScript("talker").Resource.Repository);
                    Assert.Equal(module, Scripts.GetGameScript("quiet").Resource.Repository);
                    Assert.Null(Scripts.GetGameScript("nope"));
                    // Wrapping quiet for the oue event gives lg_oue_quiet. With a campaign active,
                    // the file is written to the campaign folder and added to the campaign's
                    // scripts.
                    Assert.Equal("lg_oue_quiet", Scripts.CreateRendalioScript(Scripts.GetScriptResource("quiet"), "leg_tele_gowp", "oue"));
                    Assert.True(File.Exists(Path.Combine(campaign.Repository.DirectoryName, "lg_oue_quiet.nss")));
                    Assert.Contains(campaign.Scripts, s => s.Name == "lg_oue_quiet");
                    Assert.True(Scripts.ScriptExistsInPallete("lg_oue_quiet"));
                }
                finally
                {
                    // Clearing the active campaign in finally stops later look-ups from going
                    // through it even when an assertion fails.
                    NWN2CampaignManager.Instance.ActiveCampaign = null;
                }

                File.WriteAllText(master, File.ReadAllText(master).Replace("CAMPAIGNLEVEL=TRUE", "CAMPAIGNLEVEL=FALSE"));
                NWN2GameArea area = main.Module.Areas[0];
                NWN2AreaViewer viewer = (NWN2AreaViewer)main.GetViewerForResource(area);
                area.OnExitScript = Script(module, "area_exit");
                NWN2GameScript enter = new NWN2GameScript(Script(module, "leg_all_masteronenter"));
                NWN2GameScript exit = new NWN2GameScript(Script(module, "leg_all_masteronexit"));
                // The enter script is set as given, while the existing exit script is wrapped as
                // lg_cox_area_exit and the exit script gets loaded. The area's open viewer is
                // saved once and closed.
                Scripts.AttachScriptToArea(area, enter, exit);
                Assert.Equal(new[] { "leg_all_masteronenter", "lg_cox_area_exit" }, new[] { area.OnClientEnterScript.ToString(), area.OnExitScript.ToString() });
                Assert.True(exit.Loaded);
                Assert.Equal(1, viewer.SaveCount);
                Assert.Null(main.GetViewerForResource(area));
                // A second call keeps the same names, so the wrapper is not wrapped again.
                Scripts.AttachScriptToArea(area, enter, exit);
                Assert.Equal(new[] { "leg_all_masteronenter", "lg_cox_area_exit" }, new[] { area.OnClientEnterScript.ToString(), area.OnExitScript.ToString() });
            });
        }
    }
}
