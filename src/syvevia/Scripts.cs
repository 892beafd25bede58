using System.Windows.Forms;
using System;
using System.IO;
using System.Reflection;
using NWN2Toolset.NWN2.UI.Forms;
using NWN2Toolset.Plugins;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Campaign;
using NWN2Toolset.NWN2.Data.Factions;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Data.ScriptDebugger;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.BCGFile;
using NWN2Toolset.NWN2.IO.Formats.SAV;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset;
using MySql.Data.MySqlClient;
using System.Text.RegularExpressions;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.IO.Erf;
using OEIShared.IO.Resources;
using OEIShared.UI;
using OEIShared.Utils;
using OEIShared.RyzomCore;

namespace syvevia
{
	/// <summary>
	/// Static helpers that locate event scripts in the active module or campaign and attach handler
	/// scripts to creature blueprints and areas, wrapping any existing script so it keeps running.
	/// </summary>
	public class Scripts
	{
		// Define our many ZIPResourceRepositories we will be using
        private static ZIPResourceRepository nwn2ScriptsRepository = (ZIPResourceRepository)ResourceManager.Instance.GetRepositoryByName(
            Path.Combine(ResourceManager.Instance.BaseDirectory, "Data\\Scripts.zip"));
        /// <summary>
        /// These repositories are resolved once, when the class is first used, from the toolset's
        /// base directory; a missing archive leaves the field null and the cast does not fail.
        /// </summary>
        private static ZIPResourceRepository nwn2SoundsRepository = (ZIPResourceRepository)ResourceManager.Instance.GetRepositoryByName(
            Path.Combine(ResourceManager.Instance.BaseDirectory, "Data\\sounds.zip"));
        private static ZIPResourceRepository nwn2SoundsRepositoryX1 = (ZIPResourceRepository)ResourceManager.Instance.GetRepositoryByName(
            Path.Combine(ResourceManager.Instance.BaseDirectory, "Data\\sounds_x1.zip"));
        private static ZIPResourceRepository nwn2SoundsRepositoryX2 = (ZIPResourceRepository)ResourceManager.Instance.GetRepositoryByName(
            Path.Combine(ResourceManager.Instance.BaseDirectory, "Data\\sounds_x2.zip"));

        // Methods to retrieve the Hidden repositories to be used for script attachments
        public static ZIPResourceRepository NWN2ScriptsRepository { get { return nwn2ScriptsRepository; } }
        public static ZIPResourceRepository NWN2SoundsRepository { get { return nwn2SoundsRepository; } }
        public static ZIPResourceRepository NWN2SoundsRepositoryX1 { get { return nwn2SoundsRepositoryX1; } }
        public static ZIPResourceRepository NWN2SoundsRepositoryX2 { get { return nwn2SoundsRepositoryX2; } }

        // This retrieves a compiled script from the supplied repository
        public static IResourceEntry GetScriptResource(string name, IResourceRepository repository)
        {
            try
            {
                // Looks up the compiled form, so the name must refer to an ncs resource in the
                // given repository, not a source script.
                ushort restype = BWResourceTypes.GetResourceType("ncs");
                OEIResRef reference = new OEIResRef(name);

                return repository.FindResource(reference, restype);
            }
            catch (Exception ex)
            {
                // Any failure, including a null repository, is rethrown as an IOException carrying
                // the script name, with the original exception kept as the inner one.
                throw new System.IO.IOException("Was unable to retrieve script named '" + name + "'.", ex);
            }
        }

        // This method searches for the passed script name, in either the module or campaign, and returns a reference to it
        public static IResourceEntry GetScriptResource(string sScriptName)
        {
            // Searches for the source form of the script; with CampaignLevel set to TRUE the
            // active campaign is checked first and the module is the fallback, so a campaign copy
            // wins over a module copy with the same name.
            MasterConfig myConfig = new MasterConfig();
            OEIResRef ResRef = new OEIResRef();
            ResRef = new OEIResRef(sScriptName);
            ushort resType = BWResourceTypes.GetResourceType("nss");
            NWN2GameModule objMod = NWN2Toolset.NWN2ToolsetMainForm.App.Module;
            IResourceEntry entry;

            // If CampaignLevel is TRUE, we're working with a campaign level module
            if (myConfig.CampaignLevel == "TRUE")
            {
                NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;

                // With no active campaign the lookup falls back to the module rather than failing,
                // so the method returns null only when neither repository holds the script.
                if (myCampaign != null)
                {
                    entry = myCampaign.Repository.FindResource(ResRef, resType);

                    if (entry != null)
                        return entry;
                    else
                    {
                        entry = NWN2ToolsetMainForm.App.Module.Repository.FindResource(ResRef, resType);
                        if (entry != null)
                            return entry;
                        else
                            return null;
                    }
                }
                else
                {
                    entry = NWN2ToolsetMainForm.App.Module.Repository.FindResource(ResRef, resType);
                    if (entry != null)
                        return entry;
                    else
                        return null;
                }
            }
            //if all else fails, use what is in the module
            else // Regular Module, no need to check the campaign
            {
                entry = NWN2ToolsetMainForm.App.Module.Repository.FindResource(ResRef, resType);
                if (entry != null)
                    return entry;
                else
                    return null;
            }
        }

        // This method tests to see if a supplied script contains a certain reference within it, and returns true if so
        public static bool CheckScriptPattern(IResourceEntry OriginalScript, string sPattern)
        {
            // Copies the script into a resource named tempscript and scans its lines, so any
            // earlier content of tempscript in that repository is overwritten.
            MasterConfig myConfig = new MasterConfig();
            OEIResRef OriginalResRef = new OEIResRef("tempscript");
            ushort resType = BWResourceTypes.GetResourceType("nss");

            TextReader originalReader = null;
            string tempFile = "";

            // Now we attempt to create a temporary copy of the supplied script so we can test it.
            try
            {
                // For a campaign level module, use the campaign repository
                if (myConfig.CampaignLevel == "TRUE")
                {
                    NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;
                    myCampaign.Repository.CreateResource(OriginalResRef, resType);
                    myCampaign.Repository.CopyResource(OriginalScript, OriginalResRef);
                    // The path is built from the repository directory, so the text is read from
                    // the file on disk that backs the copied resource.
                    tempFile = Path.Combine(myCampaign.Repository.DirectoryName, "tempscript" + ".nss");
                }
                else
                {
                    NWN2GameModule objMod = NWN2ToolsetMainForm.App.Module;
                    objMod.Repository.CreateResource(OriginalResRef, resType);
                    objMod.Repository.CopyResource(OriginalScript, OriginalResRef);
                    tempFile = Path.Combine(objMod.Repository.DirectoryName, "tempscript" + ".nss");
                }

            }
            catch
            {
                // A failure while making the copy is reported as no match, so callers treat an
                // unreadable script as one that lacks the pattern.
                return false;
            }

            string text;
            originalReader = new StreamReader(tempFile);

            // This portion determines if the script code already contains the pattern. If so, return true
            while ((text = originalReader.ReadLine()) != null)
            {
                // The pattern is a regular expression applied to each line on its own, so it
                // cannot match text that spans two lines.
                if (Regex.Match(text, sPattern).Success)
                {
                    originalReader.Close();
                    return true;
                }
            }
            originalReader.Close();
            return false;
        }


        // This method takes an existing script, and based on the original creature, will create a copy that calls a passed Rendalio script.
        public static string CreateRendalioScript(IResourceEntry OriginalScript, string sLegScript, string sRendalioPrefix)
        {
            // Builds a wrapper named lg_, then the prefix, then the original script, which repeats
            // the original body and inserts a call to the handler just after the line holding void
            // main.
            MasterConfig myConfig = new MasterConfig();
            // Define the script name to use
            String sScriptName = "lg_" + sRendalioPrefix + "_" + OriginalScript;
            OEIResRef RendalioResRef = new OEIResRef(sScriptName);
            OEIResRef OriginalResRef = new OEIResRef("tempscript");
            ushort resType = BWResourceTypes.GetResourceType("nss");
            TextWriter rendalioWriter = null;
            TextReader originalReader = null;
            string myTempFile = "";
            string myRendalioFile = "";

            // Now we create the new script and a temporary copy of the supplied script.
            {
                // For a campaign level module, use the campaign repository
                if (myConfig.CampaignLevel == "TRUE")
                {
                    NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;
                    myCampaign.Repository.CreateResource(RendalioResRef, resType);
                    // The original is copied into tempscript so its text can be read from disk
                    // while the new file is written beside it.
                    myCampaign.Repository.CreateResource(OriginalResRef, resType);
                    myCampaign.Repository.CopyResource(OriginalScript, OriginalResRef);
                    myTempFile = Path.Combine(myCampaign.Repository.DirectoryName, "tempscript" + ".nss");

                    myRendalioFile = Path.Combine(myCampaign.Repository.DirectoryName, sScriptName + ".nss");
                }
                else
                {
                    NWN2GameModule objMod = NWN2ToolsetMainForm.App.Module;
                    objMod.Repository.CreateResource(RendalioResRef, resType);
                    objMod.Repository.CreateResource(OriginalResRef, resType);
                    objMod.Repository.CopyResource(OriginalScript, OriginalResRef);
                    myTempFile = Path.Combine(objMod.Repository.DirectoryName, "tempscript" + ".nss");

                    myRendalioFile = Path.Combine(objMod.Repository.DirectoryName, sScriptName + ".nss");
                }
            }

            // Create our counter for the main function
            int k = 0;
            // k stays 0 until void main is seen, becomes 1 on that line and 2 on the next, so the
            // call lands after the line following the signature, which is where an opening brace
            // on its own line sits.
            string recordText;

            // Create the streamreader for the original Script 
            originalReader = new StreamReader(myTempFile);

            // Create the streamwriter for our Rendalio Script
            rendalioWriter = new StreamWriter(myRendalioFile);

            // This portion creates the new rendalio script, modified as needed.
            while ((recordText = originalReader.ReadLine()) != null)
            {
                // Adjust the counter
                if (k > 0)
                    k = k + 1;

                // Every line that contains void main, not only the first, raises the counter; k
                // then keeps rising and equals 2 only once.
                if (Regex.Match(recordText, @"void main").Success)
                {
                    rendalioWriter.WriteLine(recordText);
                    k = k + 1;
                }
                else
                    rendalioWriter.WriteLine(recordText);

                if (k == 2) // We found the beginning of the script
                {
						// These three lines are written once, at the point where the counter
						// reaches exactly 2.
						rendalioWriter.WriteLine("\t// Auto-Generated by " + PluginInfo.GetPluginName() + " " + PluginInfo.GetPluginVersionMajMin());
						rendalioWriter.WriteLine("\tExecuteScript(\"" + sLegScript + "\", OBJECT_SELF);");
						rendalioWriter.WriteLine("\t");
				}
			}
			
			// Clean up the file handles
			originalReader.Close();
			// The writer must be closed before the script is looked up again, so the new file is
			// complete when the resource is read.
			rendalioWriter.Close();

            // Add the new Rendalio AI script to the module pallette
            NWN2GameScript legScript = GetGameScript(sScriptName);

            // The wrapper is added to the campaign or module script list only when it is not
            // already there, so running this again does not add a duplicate.
            if (!(ScriptExistsInPallete(sScriptName)))
            {
                // For a campaign level module, add it to the campaign
                if (myConfig.CampaignLevel == "TRUE")
                {
                    NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;
                    myCampaign.Scripts.Add(legScript);
                }
                else
                {
                    NWN2ToolsetMainForm.App.Module.Scripts.Add(legScript);
                }
            }

            // Add the script file to the module, so it will be available when going in game
            NWN2GameScript gameScript = new NWN2GameScript(GetScriptResource(sScriptName));
            // Adding to the module list can throw, for example when the entry is already present;
            // the error is ignored because the file has already been written.
            try
            {
                NWN2ToolsetMainForm.App.Module.Scripts.Add(gameScript);
            }
            catch (Exception)
            {
            }

            // Finally, return the name of the new script
            return sScriptName;
        }

        // This method is used to determine if the supplied script is already in the module's palette or not
        public static bool ScriptExistsInPallete(string sScript)
        {
            // Checks the campaign list when CampaignLevel is TRUE and the module list otherwise;
            // the result depends on how Contains compares the new NWN2GameScript object made here.
            MasterConfig myConfig = new MasterConfig();

            OEIResRef ResRef = new OEIResRef(sScript);
            ushort resType = BWResourceTypes.GetResourceType("nss");
            NWN2GameScript myScript = GetGameScript(sScript);

            if (myConfig.CampaignLevel == "TRUE")
            {
                NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;
                if (myCampaign.Scripts.Contains(myScript))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (NWN2ToolsetMainForm.App.Module.Scripts.Contains(myScript))
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
        }


        // This method serves to retrieve the game script object once we have an IResourceEntry
        public static NWN2GameScript GetGameScript(string sScriptName)
        {
            // Uses the same campaign-then-module search order as GetScriptResource(string) but
            // wraps the found entry in an NWN2GameScript; returns null when neither repository has
            // it.
            MasterConfig myConfig = new MasterConfig();

            // Returns the IResourceEntry of the script
            OEIResRef ResRef = new OEIResRef();
            ResRef = new OEIResRef(sScriptName);
            ushort resType = BWResourceTypes.GetResourceType("nss");
            NWN2GameModule objMod = NWN2ToolsetMainForm.App.Module;
            IResourceEntry entry;

            // If CampaignLevel is TRUE, we're working with a campaign level module
            if (myConfig.CampaignLevel == "TRUE")
            {
                NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;

                if (myCampaign != null)
                {
                    entry = myCampaign.Repository.FindResource(ResRef, resType);
                    if (entry != null)
                        return new NWN2GameScript(entry);
                    else
                    {
                        entry = NWN2ToolsetMainForm.App.Module.Repository.FindResource(ResRef, resType);
                        if (entry != null)
                            return new NWN2GameScript(entry);
                        else
                            return null;
                    }

                }
                else
                {
                    entry = NWN2ToolsetMainForm.App.Module.Repository.FindResource(ResRef, resType);
                    if (entry != null)
                        return new NWN2GameScript(entry);
                    else
                        return null;
                }
            }
            else // Regular Module, no need to check the campaign
            {
                entry = NWN2ToolsetMainForm.App.Module.Repository.FindResource(ResRef, resType);
                if (entry != null)
                    return new NWN2GameScript(entry);
                else
                    return null;
            }
        }

        // This method just determines if we are using the rendalio ai system or not on a creature blueprint
        // Technically no longer needed, but remains in case needed in the future
        public static bool CheckMobUsingRendalioAI(NWN2CreatureBlueprint myBluePrint)
        {
            // A blueprint counts as using the AI only when its death script is named
            // leg_ai_ondeath.
            if (myBluePrint.OnDeath != null)
            {
                if (myBluePrint.OnDeath.ToString() == "leg_ai_ondeath")
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        // This method updates all creature scripts, whether they are created new or whether this is an update of an existing mob
        public static void UpdateCreatureScripts(NWN2CreatureBlueprint myBluePrint)
        {
            // A null blueprint is ignored.
            if (myBluePrint == null)
                return;

            // When AIActive is TRUE and leg_ai_ondeath can be found, every event is overwritten
            // with the AI scripts or stock defaults and any existing scripts are discarded;
            // otherwise four events are wrapped so their current scripts keep running.
            MasterConfig myConfig = new MasterConfig();
            
            // If the "Rendalio is the only creature script in the mod" configuration option is on, update the creature accordingly and bypass everything else
            if (myConfig.AIActive == "TRUE" && (GetScriptResource("leg_ai_ondeath") != null))
            {
                // The x2_def scripts come from the game's scripts archive, while the leg_ai
                // scripts are looked up in the campaign or module.
                myBluePrint.OnBlocked = Scripts.GetScriptResource("x2_def_onblocked", Scripts.NWN2ScriptsRepository);
                myBluePrint.OnConversation = Scripts.GetScriptResource("x2_def_onconv", Scripts.NWN2ScriptsRepository);
                myBluePrint.OnDamaged = Scripts.GetScriptResource("leg_ai_ondamaged");
                myBluePrint.OnDeath = Scripts.GetScriptResource("leg_ai_ondeath");
                myBluePrint.OnEndCombatRound = Scripts.GetScriptResource("leg_ai_onendofround");
                myBluePrint.OnHeartbeat = Scripts.GetScriptResource("leg_ai_onheartbeat");
                myBluePrint.OnInventoryDisturbed = Scripts.GetScriptResource("x2_def_ondisturb", Scripts.NWN2ScriptsRepository);
                myBluePrint.OnPerception = Scripts.GetScriptResource("leg_ai_onperception");
                myBluePrint.OnPhysicalAttacked = Scripts.GetScriptResource("leg_ai_onattacked");
                myBluePrint.OnRested = Scripts.GetScriptResource("x2_def_rested", Scripts.NWN2ScriptsRepository);
                myBluePrint.OnSpawnIn = Scripts.GetScriptResource("leg_ai_onspawn");
                myBluePrint.OnSpellCastAt = Scripts.GetScriptResource("leg_ai_onspellcastat");
                myBluePrint.OnUserDefined = Scripts.GetScriptResource("x2_def_userdef", Scripts.NWN2ScriptsRepository);
            }
            else // Otherwise, set these scripts to modified versions of the existing ones
            {
                //Death
                SetRendalioCreatureScript(myBluePrint, EventType.OnDeath, "leg_all_masterdeath", "dth");
                //Perception
                SetRendalioCreatureScript(myBluePrint, EventType.OnPerception, "leg_all_masterperception", "per");
                //HeartBeat
                SetRendalioCreatureScript(myBluePrint, EventType.OnHeartBeat, "leg_all_masterheartbeat", "ohb");
                //OnSpawn
                SetRendalioCreatureScript(myBluePrint, EventType.OnSpawn, "leg_all_masterspawn", "spn");
            }
        }


        // This method sets a creature scrip to a rendalio event script, while preserving the content of the original script
        public static void SetRendalioCreatureScript(NWN2CreatureBlueprint myBluePrint, EventType myEvent, string sLegScript, string sPrefix)
        {
            // Only the death, perception, heartbeat and spawn events are handled; for any other
            // event type nothing is assigned.
            if (myBluePrint != null)
            {
                IResourceEntry eventScript = null;
                switch (myEvent)
                {
                    //Death
                    case EventType.OnDeath:
                        eventScript = myBluePrint.OnDeath;
                        break;

                    //Perception
                    case EventType.OnPerception:
                        eventScript = myBluePrint.OnPerception;
                        break;

                    //HeartBeat
                    case EventType.OnHeartBeat:
                        eventScript = myBluePrint.OnHeartbeat;
                        break;

                    //OnSpawn
                    case EventType.OnSpawn:
                        eventScript = myBluePrint.OnSpawnIn;
                        break;
                }

                // Define ourvariables to be used for processing
                string sEventScript = "";
                // This is the handler script itself, assigned directly when the event has no
                // script yet; it is null when the handler cannot be found.
                IResourceEntry originalScript = GetScriptResource(sLegScript);
                IResourceEntry eventScriptResource = null;

                // First, find out if we need to use the fallback position
                if (eventScript != null)
                {
                    switch (myEvent)
                    {
                        //Death
                        case EventType.OnDeath:
                            sEventScript = myBluePrint.OnDeath.ToString();
                            break;

                        //Perception
                        case EventType.OnPerception:
                            sEventScript = myBluePrint.OnPerception.ToString();
                            break;

                        //HeartBeat
                        case EventType.OnHeartBeat:
                            sEventScript = myBluePrint.OnHeartbeat.ToString();
                            break;

                        //OnSpawn
                        case EventType.OnSpawn:
                            sEventScript = myBluePrint.OnSpawnIn.ToString();
                            break;
                    }
                }

                //Next, see which option we are taking, checking as needed
                if (sEventScript == "") // The creature doesn't have an existing script, so just set it the new script
                {
                    switch (myEvent)
                    {
                        //Death
                        case EventType.OnDeath:
                            myBluePrint.OnDeath = originalScript;
                            break;

                        //Perception
                        case EventType.OnPerception:
                            myBluePrint.OnPerception = originalScript;
                            break;

                        //HeartBeat
                        case EventType.OnHeartBeat:
                            myBluePrint.OnHeartbeat = originalScript;
                            break;

                        //OnSpawn
                        case EventType.OnSpawn:
                            myBluePrint.OnSpawnIn = originalScript;
                            break;
                    }
                }
                else // the creature does have an existing script, so see if anything needs to be probes
                {
                    // Test condition
                    if (Regex.Match(sEventScript, "lg_").Success || Regex.Match(sEventScript, sLegScript).Success
                        || CheckScriptPattern(eventScript, sLegScript) || Regex.Match(sEventScript, "leg_ai_").Success)
                    {
                        // Nothing was needed, so go on
                    }

                    else // The script does have an existing script, and something needs to be done about it
                    {
                        // The wrapper replaces the event script only when the original did not
                        // already call the handler.
                        eventScriptResource = GetScriptResource(Scripts.CreateRendalioScript(eventScript, sLegScript, sPrefix));

                        switch (myEvent)
                        {
                            //Death
                            case EventType.OnDeath:
                                myBluePrint.OnDeath = eventScriptResource;
                                break;

                            //Perception
                            case EventType.OnPerception:
                                myBluePrint.OnPerception = eventScriptResource;
                                break;

                            //HeartBeat
                            case EventType.OnHeartBeat:
                                myBluePrint.OnHeartbeat = eventScriptResource;
                                break;

                            //OnSpawn
                            case EventType.OnSpawn:
                                myBluePrint.OnSpawnIn = eventScriptResource;
                                break;
                        }
                    }
                }
            }
        }

        // This method will update the two area scripts, for on enter and on exit.  It takes the area blueprint to modify, and the two new event scripts to attach to the area
        public static void AttachScriptToArea(NWN2GameArea area, NWN2GameScript RendalioEnterEventScript, NWN2GameScript RendalioExitEventScript)
        {
            // The area is opened in a viewer before the change and saved and closed afterwards, so
            // the new scripts are written to the area.
            NWN2ToolsetMainForm.App.ShowResource(area);
            PropertyInfo scriptProperty;

            //On Enter Script
            scriptProperty = typeof(NWN2GameArea).GetProperty("OnClientEnterScript");

            // The enter script is loaded on demand so that its Resource is available when it is
            // assigned.
            if (!RendalioEnterEventScript.Loaded)
            {
                RendalioEnterEventScript.Demand();
            }

            NWN2GameScript originalScript = null;
            IResourceEntry entry = null;
            string sOriginalScript = "";

            entry = area.OnClientEnterScript;
            if (entry != null)
            {
                sOriginalScript = area.OnClientEnterScript.ToString();
            }
            if (sOriginalScript == "") // No script found, directly attach the new one
            {
                scriptProperty.SetValue(area, RendalioEnterEventScript.Resource, null);
            }
            else
            {
                // Wraps the existing enter script unless it is already a wrapper (name holds
                // lg_coe) or is the handler itself, so repeated runs leave it alone.
                if (!(Regex.Match(sOriginalScript, @"lg_coe").Success || Regex.Match(sOriginalScript, @"leg_all_masteronenter").Success))
                {
                    originalScript = GetGameScript(CreateRendalioScript(entry, "leg_all_masteronenter", "coe"));
                    scriptProperty.SetValue(area, originalScript.Resource, null);
                }
            }

            //On Exit Script
            scriptProperty = typeof(NWN2GameArea).GetProperty("OnExitScript");

            // The exit script is loaded on demand too, so its Resource is available when it is
            // assigned.
            if (!RendalioExitEventScript.Loaded)
            {
                RendalioExitEventScript.Demand();
            }
            originalScript = null;
            entry = null;
            string sOriginalScriptExit = "";

            entry = area.OnExitScript;
            if (entry != null)
            {
                sOriginalScriptExit = area.OnExitScript.ToString();
            }
            if (sOriginalScriptExit == "") // No script found, directly attach the new one
            {
                scriptProperty.SetValue(area, RendalioExitEventScript.Resource, null);
            }
            else
            {
                // Like the enter step, the exit script is wrapped only when it is neither an
                // lg_cox wrapper nor the handler itself.
                if (!(Regex.Match(sOriginalScriptExit, @"lg_cox").Success || Regex.Match(sOriginalScriptExit, @"leg_all_masteronexit").Success))
                {
                    originalScript = GetGameScript(CreateRendalioScript(entry, "leg_all_masteronexit", "cox"));
                    scriptProperty.SetValue(area, originalScript.Resource, null);
                }
            }

            object instance = NWN2ToolsetMainForm.App.GetViewerForResource(area);
            if (instance != null)
            {
                ((INWN2Viewer)instance).SaveContents(true, (OEIMessageBoxResult)4);
                NWN2ToolsetMainForm.App.CloseViewer((INWN2Viewer)instance, true);
            }
        }
    }
}
