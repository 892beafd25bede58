/*
 * Builds NWN2 toolset blueprints for items, triggers, placeables, creatures, crier-queue
 * placeables and static cameras. It writes each new one to disk with OEISerialize and adds it to
 * the open module's blueprint lists; one item path adds it to the active campaign's list instead.
 * The Create methods share a pattern: set the core fields, pick a target directory through
 * CampaignObjectStore, attach a DirectoryResourceEntry, set ResourceName, apply the Quest-only
 * classification and name tags, serialize, then dispose the repository. The Copy methods clone an
 * existing blueprint under the first free numbered resref. The UseExisting methods edit a
 * blueprint they are given and save nothing; sPlugin is compared against "Quest" and "Craft".
 */
using System.Text.RegularExpressions;

using System.Windows.Forms;

using System.Drawing;



using NWN2Toolset;

using NWN2Toolset.NWN2.Data;

using NWN2Toolset.NWN2.Data.Blueprints;

using NWN2Toolset.NWN2.Data.Campaign;

using NWN2Toolset.NWN2.Data.Templates;

using NWN2Toolset.NWN2.Data.TypedDataObjects;

using NWN2Toolset.NWN2.Views;



using OEIShared.IO;

using OEIShared.IO.Erf;

using OEIShared.IO.GFF;

using OEIShared.IO.TwoDA;

using OEIShared.UI;

using OEIShared.Utils;

using OEIShared.Security;





namespace syvevia

{
    /// <summary>
    /// Static methods only, with no fields, so each call creates its own config objects and touches
    /// only the blueprint it builds or is handed.
    /// </summary>
    public class CreateBlueprint

    {

        /// <summary>
        /// Decides where a new blueprint file is written: true means the active campaign's
        /// directory and false means the module's temp directory. It returns true only when sPlugin
        /// is exactly "Craft" and CraftConfig.CampaignBlue is anything other than the exact string
        /// "FALSE". So "Craft" with "false" in lower case still gives true, and "Quest" or any
        /// other plugin name always gives false.
        /// </summary>
        private static bool CampaignObjectStore(string sPlugin)

        {

            bool bCampBlue = false;



            if (sPlugin == "Craft")

            {

                CraftConfig myConfig = new CraftConfig();



                // The comparison is exact and case-sensitive, so an empty CampaignBlue value falls
                // into the else branch and yields true.
                if (myConfig.CampaignBlue == "FALSE")

                {

                    bCampBlue = false;

                }

                else

                {

                    bCampBlue = true;

                }

            }

            else

            {

                bCampBlue = false;

            }



            return bCampBlue;

        }



        /// <summary>
        /// Creates an item blueprint of baseitems row iBaseType, saves it as &lt;sItemTag&gt;.uti
        /// and returns it. Tag, TemplateResRef, the file name and ResourceName all come from
        /// sItemTag. bNPC1 adds a cast-spell item property when none is present yet. For the Quest
        /// plugin the classification may be prefixed and " {Quest}" added to the name. The name is
        /// built only after that block so the suffix reaches it.
        /// </summary>
        public static NWN2ItemBlueprint CreateItem(string sItemName, string sItemTag, int iBaseType, string sClassification, bool bNPC1, string sAppendClassification, string sPlugin)

        {

            // Created up front because the Quest block further down reads OrganizeBlueprints and
            // QuestIDOnBluePrints from it.
            QuestConfig myQuestConfig = new QuestConfig();



            NWN2ItemBlueprint myBluePrint = new NWN2ItemBlueprint();



            // Marks the blueprint as module-level. The save step below still chooses whether the
            // file lands in the module temp directory or the campaign directory.
            myBluePrint.BlueprintLocation = NWN2Toolset.NWN2.Data.Blueprints.NWN2BlueprintLocationType.Module;

            myBluePrint.BaseItem = new TwoDAReference("baseitems", "label", true, iBaseType);

            myBluePrint.Tag = sItemTag;

            // TemplateResRef matches the .uti file name and the ResourceName assigned after the
            // save step, since all three use sItemTag.
            myBluePrint.TemplateResRef = new OEIResRef(sItemTag);



            #region Item Mods



            // Adds a cast-spell property built from fixed 2DA row indexes. The rows are referenced
            // by index and are not checked against the tables here.
            if (bNPC1)

            {

                // Spell cast is cast 100%

                // Persistant light for debugging

                NWN2ItemPropertyInfo myItemProperty = new NWN2ItemPropertyInfo();



                TwoDAReference mySubtype = new TwoDAReference("iprp_spells", "Label", false, 335);

                TwoDAReference myCostValue = new TwoDAReference("iprp_chargecost", "Label", false, 13);

                TwoDAReference myItemPropertyType = new TwoDAReference("itemprops", "Label", false, 15);



                myItemProperty.PropertyName = myItemPropertyType;



                myItemProperty.Subtype = mySubtype;



                myItemProperty.CostValue = myCostValue;



                bool bFoundSpell = false;



                // Looks at the string form of each existing property's name and accepts both
                // "Cast_Spell" and "Cast Spell". The loop never breaks early; it only records
                // whether any match exists.
                for (int i = 0; i < myBluePrint.Properties.Count; i++)

                {

                    if ((myBluePrint.Properties[i].PropertyName + "") == "Cast_Spell" || (myBluePrint.Properties[i].PropertyName + "") == "Cast Spell")

                    {

                        bFoundSpell = true;

                    }

                }



                // The property and the active preference are set only when no cast-spell property
                // was found, so this block never adds a second one.
                if (!bFoundSpell)

                {

                    myBluePrint.Properties.Add(myItemProperty);



                    // The preference is the enum member whose numeric value is 1, produced by a
                    // direct cast from the integer.
                    NWN2ItemTemplateData.ItemPropActivePref myActiveProperty = (NWN2ItemTemplateData.ItemPropActivePref)1;



                    myBluePrint.ItemPropActivePreference = (NWN2ItemTemplateData.ItemPropActivePref)myActiveProperty;

                }

            }

            #endregion



            #region Save Item To Mod

            // Quest items always take the first branch, because CampaignObjectStore is true only
            // for Craft. Both branches add the blueprint to the module's Items list; they differ
            // only in the directory that receives the .uti file.
            if (!CampaignObjectStore(sPlugin))

            {

                // FIXED - Added New Support for TempDirectory for Quest FIle.

                string myFilePath = NWN2ToolsetMainForm.App.Module.TempDirectory; // New for Quest

                // The entry names the file <tag>.uti inside a new repository rooted at that
                // directory. The repository is disposed right after OEISerialize at the end of the
                // method.
                myBluePrint.Resource = new DirectoryResourceEntry(sItemTag + ".uti", new DirectoryResourceRepository(myFilePath));

                NWN2ToolsetMainForm.App.Module.Items.Add(myBluePrint);

            }

            else

            {

                // This path needs a campaign to be open in the toolset, because it reads the
                // active campaign's repository directory.
                NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;

                var myFilePath = myCampaign.Repository.DirectoryName;

                myBluePrint.Resource = new DirectoryResourceEntry(sItemTag + ".uti", new DirectoryResourceRepository(myFilePath));

                NWN2ToolsetMainForm.App.Module.Items.Add(myBluePrint);

            }

            #endregion



            // Set after Resource and before serialization, from the same tag that named the file.
            myBluePrint.ResourceName = new OEIResRef(sItemTag);



            #region Item Classification



            //only used by Quest for organization.

            if (sPlugin == "Quest")

            {

                // With OrganizeBlueprints exactly "TRUE", sClassification "Town" and
                // sAppendClassification "Items" give "Rendalio Quest|Town|Items". Otherwise
                // Classification keeps whatever the new blueprint started with. An empty append
                // value leaves a trailing "|".
                if (myQuestConfig.OrganizeBlueprints == "TRUE")

                {

                    sClassification = "Rendalio Quest|" + sClassification + "|" + sAppendClassification;

                    myBluePrint.Classification = sClassification;

                }



                if (myQuestConfig.QuestIDOnBluePrints == "TRUE")

                {

                    // Only the local string changes here. It feeds LocalizedName below, so "Key"
                    // is saved as "Key {Quest}".
                    sItemName = sItemName + " {Quest}";

                }

            }

            #endregion



            // A new localized string is created and filled for the current language with the male
            // gender slot. This runs after the Quest block so that any suffix is included.
            myBluePrint.LocalizedName = new OEIExoLocString();

            myBluePrint.LocalizedName.SetString(sItemName, BWLanguages.CurrentLanguage, BWLanguages.Gender.Male);



            // Serialized after the name and classification are set, so the file holds them.
            myBluePrint.OEISerialize();

            // Disposes the repository opened for this single file. The blueprint stays in the
            // Items list and is still returned.
            myBluePrint.Resource.Repository.Dispose();



            return myBluePrint;

        }



        /// <summary>
        /// Craft overload: builds an item blueprint whose classification comes from a three-letter
        /// type code and an optional skill, saves it as &lt;sItemTag&gt;.uti and returns it. Name,
        /// tag and resrefs are set first, then the type code picks the category, then the save
        /// location is chosen. An unrecognised code leaves Classification unset.
        /// </summary>
        public static NWN2ItemBlueprint CreateItem(string sItemName, string sItemTag, int iBaseType, string sItemType, string sSkill, string sPlugin)

        {

            NWN2ItemBlueprint myBluePrint = new NWN2ItemBlueprint();



            // A non-empty skill becomes its own classification level. For example, skill
            // "Smithing" with type "Too" gives "Rendalio Craft|Smithing|Tools", while an empty
            // skill gives "Rendalio Craft|Tools".
            if (sSkill != "")

            {

                sSkill = "|" + sSkill;

            }



            myBluePrint.BlueprintLocation = NWN2Toolset.NWN2.Data.Blueprints.NWN2BlueprintLocationType.Module;

            myBluePrint.BaseItem = new TwoDAReference("baseitems", "label", true, iBaseType);

            // The name is set directly from sItemName; this overload has no Quest suffix step that
            // could change it later.
            myBluePrint.LocalizedName = new OEIExoLocString();

            myBluePrint.LocalizedName.SetString(sItemName, BWLanguages.CurrentLanguage, BWLanguages.Gender.Male);

            myBluePrint.Tag = sItemTag;

            myBluePrint.TemplateResRef = new OEIResRef(sItemTag);



            // Codes are matched exactly and case-sensitively. Ing, Too, Res, Boo, Fai, Exc, Har,
            // Bon and Rec each map to one category, and any other value, including lower case,
            // skips them all.
            if (sItemType == "Ing")

            {

                myBluePrint.Classification = "Rendalio Craft" + sSkill + "|Recipe Ingredients";

            }

            else if (sItemType == "Too")

            {

                myBluePrint.Classification = "Rendalio Craft" + sSkill + "|Tools";

                // Tools are the only type given a charge count, fixed at 25.
                myBluePrint.Charges = 25;

            }

            else if (sItemType == "Res")

            {

                myBluePrint.Classification = "Rendalio Craft" + sSkill + "|Recipe Result";

            }

            else if (sItemType == "Boo")

            {

                myBluePrint.Classification = "Rendalio Craft" + sSkill + "|Training Books";

                // Book Icon

                myBluePrint.Icon = new TwoDAReference("nwn2_icons", "ICON", true, 228);

            }

            else if (sItemType == "Fai")

            {

                myBluePrint.Classification = "Rendalio Craft" + sSkill + "|Failure Items";

            }

            else if (sItemType == "Exc")

            {

                myBluePrint.Classification = "Rendalio Craft" + sSkill + "|Exceptional Items";

            }

            else if (sItemType == "Har")

            {

                myBluePrint.Classification = "Rendalio Craft" + sSkill + "|Resource Item";

            }

            else if (sItemType == "Bon")

            {

                myBluePrint.Classification = "Rendalio Craft" + sSkill + "|Bonus Items";

            }

            else if (sItemType == "Rec")

            {

                // Recipe items are the only type given a description, built from the item name:
                // "Iron Sword" yields "This appears to be a recipe for making Iron Sword".
                myBluePrint.Classification = "Rendalio Craft" + sSkill + "|Recipe Items";

                myBluePrint.LocalizedDescription = new OEIExoLocString();

                myBluePrint.LocalizedDescription.SetString("This appears to be a recipe for making " + sItemName, BWLanguages.CurrentLanguage, BWLanguages.Gender.Male);

            }



            // Dummy var for campaign changes

            NWN2ItemBlueprint myItemBluePrint = new NWN2ItemBlueprint();

            // After this assignment myItemBluePrint refers to the same object as myBluePrint.
            // Every later change, including Resource and ResourceName, therefore shows in the
            // returned value.
            myItemBluePrint = myBluePrint;



            #region Save Item To Mod

            // With Craft and CampaignBlue not "FALSE", the file goes to the campaign directory and
            // the blueprint to the campaign's Items. Otherwise both go to the module's temp
            // directory and Items.
            if (!CampaignObjectStore(sPlugin))

            {

                // FIXED - Added New Support for TempDirectory for Quest FIle.

                string myFilePath = NWN2ToolsetMainForm.App.Module.TempDirectory; // New for Quest

                myBluePrint.Resource = new DirectoryResourceEntry(sItemTag + ".uti", new DirectoryResourceRepository(myFilePath));

                NWN2ToolsetMainForm.App.Module.Items.Add(myBluePrint);

            }

            else

            {

                NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;

                var myFilePath = myCampaign.Repository.DirectoryName;

                myBluePrint.Resource = new DirectoryResourceEntry(sItemTag + ".uti", new DirectoryResourceRepository(myFilePath));

                // In this overload the campaign branch registers the item with the campaign's
                // Items list instead of the module's.
                myCampaign.Items.Add(myBluePrint);

            }

            #endregion



            myBluePrint.ResourceName = new OEIResRef(sItemTag);



            // Runs once every field, including ResourceName, has been assigned.
            myBluePrint.OEISerialize();



            myBluePrint.Resource.Repository.Dispose();



            // Returns the alias, which is the same blueprint object that was just serialized.
            return myItemBluePrint;

        }



        /// <summary>
        /// Builds a trigger blueprint saved as &lt;sTriggerTag&gt;.utt, with TemplateResRef and
        /// ResourceName taken from sResRef instead of the tag. The OnEnter script is resolved by
        /// name as an .nss resource. For the Quest plugin the classification may be prefixed, and
        /// the script lookup is repeated with leg_quest_triggers as the default when no script name
        /// was given.
        /// </summary>
        public static NWN2TriggerBlueprint CreateTrigger(string sTriggerName, string sTriggerTag, string sResRef, string sClassification, string sAppendClassification, string OnEnterScript, string sPlugin)

        {

            // MasterConfig.CampaignLevel decides which repository the script lookups search. It is
            // separate from CampaignObjectStore, which decides where the .utt file is written.
            MasterConfig myMasterConfig = new MasterConfig();

            QuestConfig myQuestConfig = new QuestConfig();



            NWN2TriggerBlueprint myScriptTriggerBluePrint = new NWN2TriggerBlueprint();



            myScriptTriggerBluePrint.BlueprintLocation = NWN2Toolset.NWN2.Data.Blueprints.NWN2BlueprintLocationType.Module;

            myScriptTriggerBluePrint.LocalizedName = new OEIExoLocString();

            myScriptTriggerBluePrint.LocalizedName.SetString(sTriggerName, BWLanguages.CurrentLanguage, BWLanguages.Gender.Male);

            myScriptTriggerBluePrint.Tag = sTriggerTag;

            myScriptTriggerBluePrint.TemplateResRef = new OEIResRef(sResRef);

            // The plain classification is set now. For Quest with OrganizeBlueprints it is
            // overwritten with the prefixed form further down.
            myScriptTriggerBluePrint.Classification = sClassification;



            //Set up OnEnter Script and read the resource to make it later.

            OEIResRef myScriptResRef = new OEIResRef(OnEnterScript);

            // Resource type id for script source, used with the resref as the lookup key.
            ushort myScriptBaseType = BWResourceTypes.GetResourceType("nss");

            IResourceEntry myOnEnterScript;

            // When CampaignLevel is exactly "TRUE" the script is looked up in the active
            // campaign's repository; otherwise it is looked up in the module's repository.
            if (myMasterConfig.CampaignLevel == "TRUE")

            {

                NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;

                myOnEnterScript = myCampaign.Repository.FindResource(myScriptResRef, myScriptBaseType);

            }

            else

            {

                myOnEnterScript = NWN2ToolsetMainForm.App.Module.Repository.FindResource(myScriptResRef, myScriptBaseType);

            }



            // Whatever FindResource returned is stored as the OnEnter entry, with no further check
            // here.
            myScriptTriggerBluePrint.OnEnter = myOnEnterScript;



            #region Save Trigger To Mod

            // Both branches add the trigger to the module's Triggers list; only the directory of
            // the .utt file differs.
            if (!CampaignObjectStore(sPlugin))

            {

                // FIXED - Added New Support for TempDirectory for Quest FIle.

                string myFilePath = NWN2ToolsetMainForm.App.Module.TempDirectory; // New for Quest

                myScriptTriggerBluePrint.Resource = new DirectoryResourceEntry(sTriggerTag + ".utt", new DirectoryResourceRepository(myFilePath));

                NWN2ToolsetMainForm.App.Module.Triggers.Add(myScriptTriggerBluePrint);

            }

            else

            {

                NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;

                var myFilePath = myCampaign.Repository.DirectoryName;

                myScriptTriggerBluePrint.Resource = new DirectoryResourceEntry(sTriggerTag + ".utt", new DirectoryResourceRepository(myFilePath));

                NWN2ToolsetMainForm.App.Module.Triggers.Add(myScriptTriggerBluePrint);

            }

            #endregion



            // Comes from sResRef, the same value as TemplateResRef, while the file entry above is
            // named from sTriggerTag.
            myScriptTriggerBluePrint.ResourceName = new OEIResRef(sResRef);



            // These Quest-only changes run after the save step but before OEISerialize, so they
            // still reach the written file.
            if (sPlugin == "Quest")

            {

                #region Trigger Classification

                if (myQuestConfig.OrganizeBlueprints == "TRUE")

                {

                    // For example, sClassification "Gate" and append "Enter" give "Rendalio
                    // Quest|Gate|Enter".
                    sClassification = "Rendalio Quest|" + sClassification + "|" + sAppendClassification;

                    myScriptTriggerBluePrint.Classification = sClassification;

                }

                #endregion



                #region AI Stuff

                // An empty OnEnter script falls back to the Quest default trigger script. This
                // happens only for the Quest plugin.
                if (OnEnterScript == "")

                {

                    OnEnterScript = "leg_quest_triggers";

                }

                // Reset OnEnter Script for Triggers

                myScriptResRef = new OEIResRef(OnEnterScript);

                // The lookup is repeated because OnEnterScript may have been replaced above. For a
                // non-empty name it repeats the first lookup with the same key and the same
                // CampaignLevel choice.
                myScriptBaseType = BWResourceTypes.GetResourceType("nss");



                if (myMasterConfig.CampaignLevel == "TRUE")

                {

                    NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;

                    myOnEnterScript = myCampaign.Repository.FindResource(myScriptResRef, myScriptBaseType);

                }

                else

                {

                    myOnEnterScript = NWN2ToolsetMainForm.App.Module.Repository.FindResource(myScriptResRef, myScriptBaseType);

                }



                myScriptTriggerBluePrint.OnEnter = myOnEnterScript;

                #endregion

            }



            // Serializes after all Quest changes, then disposes the repository behind the .utt
            // entry.
            myScriptTriggerBluePrint.OEISerialize();

            myScriptTriggerBluePrint.Resource.Repository.Dispose();



            return myScriptTriggerBluePrint;

        }



        /// <summary>
        /// Builds a usable, plot, non-static placeable of placeables row iType with a black tint
        /// and fixed lock, save and trap numbers, saves it as &lt;sTag&gt;.utp and returns it.
        /// sOnUsedScript and bNPC1 change anything for Quest only when a script name was given. The
        /// script is then replaced by leg_quest_openquestplaceable plus the main quest
        /// conversation, or by leg_quest_placeables. An empty sOnUsedScript leaves OnUsed unset for
        /// every plugin.
        /// </summary>
        public static NWN2PlaceableBlueprint CreatePlaceable(string sName, string sTag, int iType, string sClassification, string sOnUsedScript, bool bNPC1, string sAppendClassification, string sPlugin)

        {

            NWN2PlaceableBlueprint myBluePrint = new NWN2PlaceableBlueprint();



            MasterConfig myMasterConfig = new MasterConfig();

            QuestConfig myQuestConfig = new QuestConfig();



            myBluePrint.BlueprintLocation = NWN2Toolset.NWN2.Data.Blueprints.NWN2BlueprintLocationType.Module;

            myBluePrint.Appearance = new TwoDAReference("placeables", "label", true, iType);

            myBluePrint.Tag = sTag;

            myBluePrint.TemplateResRef = new OEIResRef(sTag);

            // The same black is used for all three tint channels.
            Color myBlack = Color.FromName("Black");

            OEITintSet myTint = new OEITintSet(myBlack, myBlack, myBlack);



            // Fixed defaults for every placeable built here: plot, usable, not static, no
            // inventory and faction 0. The lock, HP, save, hardness and trap values that follow
            // are constants that do not depend on iType.
            myBluePrint.Plot = true;



            myBluePrint.Static = false;



            myBluePrint.Usable = true;



            myBluePrint.HasInventory = false;



            myBluePrint.Faction = 0;



            myBluePrint.Tint = myTint;



            myBluePrint.Interruptable = true;



            myBluePrint.InventorySize = 136;



            myBluePrint.OpenLockDC = 18;



            myBluePrint.CurrentHP = 15;



            myBluePrint.FortitudeSave = 16;



            myBluePrint.Hardness = 5;



            myBluePrint.HitPoints = 15;



            myBluePrint.DisarmDC = 15;



            myBluePrint.TrapDetectable = true;



            myBluePrint.TrapDisarmable = true;



            myBluePrint.TrapOneShot = true;



            // Traps are left inactive and non-recoverable here, while UseExistingPlaceable and
            // CreateCrierQueuePlaceable set both flags to true.
            myBluePrint.TrapActive = false;



            myBluePrint.TrapRecoverable = false;



            #region Save Placeable To Mod

            // Both branches add the blueprint to the module's Placeables list; CampaignObjectStore
            // only picks the directory of the .utp file.
            if (!CampaignObjectStore(sPlugin))

            {

                // FIXED - Added New Support for TempDirectory for Quest FIle.

                string myFilePath = NWN2ToolsetMainForm.App.Module.TempDirectory; // New for Quest

                myBluePrint.Resource = new DirectoryResourceEntry(sTag + ".utp", new DirectoryResourceRepository(myFilePath));

                NWN2ToolsetMainForm.App.Module.Placeables.Add(myBluePrint);

            }

            else

            {

                NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;

                var myFilePath = myCampaign.Repository.DirectoryName;

                myBluePrint.Resource = new DirectoryResourceEntry(sTag + ".utp", new DirectoryResourceRepository(myFilePath));

                NWN2ToolsetMainForm.App.Module.Placeables.Add(myBluePrint);

            }

            #endregion



            myBluePrint.ResourceName = new OEIResRef(sTag);



            #region Placeable Classification



            // Classification and the name suffix are applied before LocalizedName is created at
            // the end, so the suffix is part of the saved name.
            if (sPlugin == "Quest")

            {

                if (myQuestConfig.OrganizeBlueprints == "TRUE")

                {

                    sClassification = "Rendalio Quest|" + sClassification + "|" + sAppendClassification;

                    myBluePrint.Classification = sClassification;

                }



                if (myQuestConfig.QuestIDOnBluePrints == "TRUE")

                {

                    sName = sName + " {Quest}";

                }



                // Quest replaces any non-empty script name. When bNPC1 is true it picks the
                // quest-opening script and also attaches the leg_quest_mainconvo dialogue;
                // otherwise it picks the general quest placeable script. An empty name stays empty
                // and skips both.
                if (sOnUsedScript != "")

                {

                    if (bNPC1)

                    {

                        sOnUsedScript = "leg_quest_openquestplaceable";

                        // Resource type id for dialogue files. The conversation is searched in the
                        // campaign or module repository according to CampaignLevel.
                        ushort myConvoType = BWResourceTypes.GetResourceType("dlg");



                        OEIResRef myConvoResRef = new OEIResRef("leg_quest_mainconvo");



                        IResourceEntry myConvo;

                        if (myMasterConfig.CampaignLevel == "TRUE")

                        {

                            NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;

                            myConvo = myCampaign.Repository.FindResource(myConvoResRef, myConvoType);

                        }

                        else

                        {

                            myConvo = NWN2ToolsetMainForm.App.Module.Repository.FindResource(myConvoResRef, myConvoType);

                        }



                        myBluePrint.Conversation = myConvo;

                    }

                    else

                    {

                        sOnUsedScript = "leg_quest_placeables";

                    }

                }

            }



            // Runs for every plugin. Non-Quest calls use sOnUsedScript unchanged, and Quest calls
            // use the replacement chosen above.
            if (sOnUsedScript != "")

            {

                OEIResRef myScriptResRef = new OEIResRef(sOnUsedScript);

                ushort myScriptBaseType = BWResourceTypes.GetResourceType("nss");



                IResourceEntry myOnUsedScript;



                if (myMasterConfig.CampaignLevel == "TRUE")

                {

                    NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;

                    myOnUsedScript = myCampaign.Repository.FindResource(myScriptResRef, myScriptBaseType);

                }

                else

                {

                    myOnUsedScript = NWN2ToolsetMainForm.App.Module.Repository.FindResource(myScriptResRef, myScriptBaseType);

                }



                myBluePrint.OnUsed = myOnUsedScript;

            }



            #endregion



            // The name is set last, after the Quest suffix, so "Chest" is saved as "Chest {Quest}"
            // when QuestIDOnBluePrints is "TRUE".
            myBluePrint.LocalizedName = new OEIExoLocString();

            myBluePrint.LocalizedName.SetString(sName, BWLanguages.CurrentLanguage, BWLanguages.Gender.Male);



            // Runs after OnUsed, the conversation and the name are in place, so all of them are
            // written.
            myBluePrint.OEISerialize();



            myBluePrint.Resource.Repository.Dispose();



            return myBluePrint;

        }



        /// <summary>
        /// Builds a creature of appearance row iType with one class entry, a fixed sound set and a
        /// black tint. It names the creature, passes it through Scripts.UpdateCreatureScripts,
        /// saves it as &lt;sTag&gt;.utc and returns it. For Quest, the classification and name
        /// suffix are applied before FirstName is set. With bQuestConvo the creature gets
        /// leg_quest_mainconvo, and with QuestIcons it also gets a bump state and a different
        /// walk-rate row.
        /// </summary>
        public static NWN2CreatureBlueprint CreateCreature(string sName, string sTag, int iType, string sClassification, bool bQuestConvo, string sAppendClassification, string sPlugin)

        {

            MasterConfig myMasterConfig = new MasterConfig();

            QuestConfig myQuestConfig = new QuestConfig();



            NWN2CreatureBlueprint myBluePrint = new NWN2CreatureBlueprint();



            myBluePrint.BlueprintLocation = NWN2Toolset.NWN2.Data.Blueprints.NWN2BlueprintLocationType.Module;

            myBluePrint.AppearanceType = new TwoDAReference("appearance", "label", true, iType);

            myBluePrint.Tag = sTag;

            myBluePrint.TemplateResRef = new OEIResRef(sTag);

            Color myBlack = Color.FromName("Black");

            OEITintSet myTint = new OEITintSet(myBlack, myBlack, myBlack);

            // Plot and tint are the same for every creature this method builds.
            myBluePrint.Plot = true; ;

            myBluePrint.Tint = myTint;

            // Walk rate starts at creaturespeed row 4; the QuestIcons branch below replaces it
            // with row 1.
            myBluePrint.WalkRate = new TwoDAReference("creaturespeed", "label", true, 4);



            // One class entry, classes row 20 at level 1, is built and added to Classes.
            NWN2ClassInfo myClass = new NWN2ClassInfo();

            myClass.Class = new TwoDAReference("classes", "label", true, 20);

            myClass.Level = 1;

            myBluePrint.Classes.Add(myClass);

            myBluePrint.Classes.Remove(0);

            myBluePrint.SoundSetFile = new TwoDAReference("soundset", "label", true, 531);



            #region Spawn in AI Stuff

            // Quest-only block. Name changes go into the local sName, which becomes FirstName
            // after the block.
            if (sPlugin == "Quest")

            {

                if (myQuestConfig.OrganizeBlueprints == "TRUE")

                {

                    sClassification = "Rendalio Quest|" + sClassification + "|" + sAppendClassification;

                    myBluePrint.Classification = sClassification;

                }



                if (myQuestConfig.QuestIDOnBluePrints == "TRUE")

                {

                    sName = sName + " {Quest}";

                }



                // Attaches the shared quest conversation, looked up as a dlg resource in the
                // campaign repository when CampaignLevel is "TRUE" and in the module's otherwise.
                if (bQuestConvo == true)

                {

                    ushort myConvoType = BWResourceTypes.GetResourceType("dlg");



                    OEIResRef myConvoResRef = new OEIResRef("leg_quest_mainconvo");



                    IResourceEntry myConvo;

                    if (myMasterConfig.CampaignLevel == "TRUE")

                    {

                        NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;

                        myConvo = myCampaign.Repository.FindResource(myConvoResRef, myConvoType);

                    }

                    else

                    {

                        myConvo = NWN2ToolsetMainForm.App.Module.Repository.FindResource(myConvoResRef, myConvoType);

                    }



                    myBluePrint.Conversation = myConvo;



                    // With QuestIcons on, the module variable LEG_SPAWN_NoCollide, read as an
                    // Integer, sets the bump state. The string "1" gives NoBump, and any other
                    // returned value gives Small.
                    if (myQuestConfig.QuestIcons == "TRUE")

                    {

                        // Check for NoCollide

                        if (ModAreaVars.GetModuleVariable(NWN2ToolsetMainForm.App.Module.ModuleInfo, "LEG_SPAWN_NoCollide", "Integer") == "1")

                        {

                            myBluePrint.BumpState = NWN2Toolset.NWN2.Data.Templates.CreatureBumpState.NoBump;

                        }

                        else

                        {

                            //Creature Bump State set to Small.

                            myBluePrint.BumpState = NWN2Toolset.NWN2.Data.Templates.CreatureBumpState.Small;

                        }



                        // Overrides the row 4 walk rate set near the top of the method.
                        myBluePrint.WalkRate = new TwoDAReference("creaturespeed", "label", true, 1);



                    }

                }

            }

            #endregion



            myBluePrint.FirstName = new OEIExoLocString();

            myBluePrint.FirstName.SetString(sName, BWLanguages.CurrentLanguage, BWLanguages.Gender.Male);



            // Called after FirstName is set and before saving, so whatever it changes on the
            // blueprint is serialized with it.
            Scripts.UpdateCreatureScripts(myBluePrint);



            #region Save Creature To Mod

            // Both branches register the creature in the module's Creatures list; only the
            // directory of the .utc file differs.
            if (!CampaignObjectStore(sPlugin))

            {

                // FIXED - Added New Support for TempDirectory for Quest FIle.

                string myFilePath = NWN2ToolsetMainForm.App.Module.TempDirectory; // New for Quest

                myBluePrint.Resource = new DirectoryResourceEntry(sTag + ".utc", new DirectoryResourceRepository(myFilePath));

                NWN2ToolsetMainForm.App.Module.Creatures.Add(myBluePrint);

            }

            else

            {

                NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;

                var myFilePath = myCampaign.Repository.DirectoryName;

                myBluePrint.Resource = new DirectoryResourceEntry(sTag + ".utc", new DirectoryResourceRepository(myFilePath));

                NWN2ToolsetMainForm.App.Module.Creatures.Add(myBluePrint);

            }



            myBluePrint.ResourceName = new OEIResRef(sTag);



            // Serialization follows ResourceName. Only the repository disposal comes after it.
            myBluePrint.OEISerialize();

            #endregion



            myBluePrint.Resource.Repository.Dispose();



            return myBluePrint;

        }



        /// <summary>
        /// Clones the item blueprint found by sResRef into a new module item saved under the first
        /// unused numbered resref. Quest options can then reset the classification and add "
        /// {Quest}" to the copied name before the single serialization.
        /// </summary>
        public static NWN2ItemBlueprint CreateItemCopy(string sResRef, string sClassification, string sAppendClassification, string sPlugin)

        {

            QuestConfig myQuestConfig = new QuestConfig();



            NWN2ItemBlueprint myNewBluePrint = new NWN2ItemBlueprint();



            int iNewResSuffix = 0;



            // Tries sResRef0, sResRef1 and so on until no item blueprint has that resref. If
            // "torch0" and "torch1" exist, the copy becomes "torch2". A digit is appended even on
            // the first try, so the plain sResRef itself is never chosen.
            while (BlueprintSearch.FindItemBlueprintByResRef(sResRef + iNewResSuffix.ToString(), true, true, true) != null)

            {

                iNewResSuffix = iNewResSuffix + 1;

            }



            string sNewResRef = sResRef + iNewResSuffix.ToString();



            // The placeholder instance is replaced on the next line by the search result, whose
            // data is copied into the new blueprint.
            INWN2Template myExistingBluePrint = new NWN2ItemBlueprint();



            myExistingBluePrint = BlueprintSearch.FindItemBlueprintByResRef(sResRef, true, true, true);



            myNewBluePrint.CopyFromTemplate(myExistingBluePrint);



            myNewBluePrint.BlueprintLocation = NWN2Toolset.NWN2.Data.Blueprints.NWN2BlueprintLocationType.Module;

            myNewBluePrint.Tag = sResRef;

            myNewBluePrint.TemplateResRef = new OEIResRef(sResRef);



            #region Save Item To Mod

            // The copy's .uti file is named from sNewResRef, and both branches add it to the
            // module's Items.
            if (!CampaignObjectStore(sPlugin))

            {

                // FIXED - Added New Support for TempDirectory for Quest FIle.

                string myFilePath = NWN2ToolsetMainForm.App.Module.TempDirectory; // New for Quest

                myNewBluePrint.Resource = new DirectoryResourceEntry(sNewResRef + ".uti", new DirectoryResourceRepository(myFilePath));

                NWN2ToolsetMainForm.App.Module.Items.Add(myNewBluePrint);

            }

            else

            {

                NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;

                var myFilePath = myCampaign.Repository.DirectoryName;

                myNewBluePrint.Resource = new DirectoryResourceEntry(sNewResRef + ".uti", new DirectoryResourceRepository(myFilePath));

                NWN2ToolsetMainForm.App.Module.Items.Add(myNewBluePrint);

            }

            #endregion



            myNewBluePrint.ResourceName = new OEIResRef(sNewResRef);



            if (sPlugin == "Quest")

            {

                #region Item Classification

                if (myQuestConfig.OrganizeBlueprints == "TRUE")

                {

                    // For example, "Town" and "Rewards" give "Rendalio Quest|Town|Rewards".
                    // Without OrganizeBlueprints the copied classification is kept.
                    myNewBluePrint.Classification = "Rendalio Quest|" + sClassification + "|" + sAppendClassification;

                }

                #endregion



                #region Quest ID

                if (myQuestConfig.QuestIDOnBluePrints == "TRUE")

                {

                    // The copied name is read through its string form, suffixed and passed through
                    // Utility.RemoveSlashesString. The result is then written back into the same
                    // LocalizedName object.
                    string newname = myNewBluePrint.LocalizedName + " {Quest}";



                    myNewBluePrint.LocalizedName.SetString(Utility.RemoveSlashesString(newname), BWLanguages.CurrentLanguage, BWLanguages.Gender.Male);

                }

                #endregion

            }



            // Serialized after the Quest classification and name edits above, so the file holds them.
            myNewBluePrint.OEISerialize();

            myNewBluePrint.Resource.Repository.Dispose();



            return myNewBluePrint;

        }



        /// <summary>
        /// Clones the placeable found by sResRef under the first free numbered resref, which
        /// becomes its tag, template resref, file name and resource name. For Quest it may
        /// reclassify the copy and suffix its name, sets OnUsed to one of two quest scripts chosen
        /// by bNPC1, and calls Quests.RemoveBluePrintQuestVars for the new resref. It also sets
        /// plot, non-static and usable. Outside Quest only the copy and save steps run.
        /// </summary>
        public static NWN2PlaceableBlueprint CreatePlaceableCopy(string sResRef, string sClassification, string sOnUsedScript, bool bNPC1, string sAppendClassification, string sPlugin)

        {

            MasterConfig myMasterConfig = new MasterConfig();

            QuestConfig myQuestConfig = new QuestConfig();



            NWN2PlaceableBlueprint myNewBluePrint = new NWN2PlaceableBlueprint();



            #region Spawn In AI Stuff

            // These flags are set before CopyFromTemplate; the Quest branch sets Static and Usable
            // again after the copy.
            myNewBluePrint.Usable = true;



            myNewBluePrint.HasInventory = false;



            myNewBluePrint.Static = false;

            #endregion



            int iNewResSuffix = 0;



            // Same numbered search as CreateItemCopy but over placeable blueprints: with "sign0"
            // taken and "sign1" free, the copy becomes "sign1".
            while (BlueprintSearch.FindPlaceableBlueprintByResRef(sResRef + iNewResSuffix.ToString(), true, true, true) != null)

            {

                iNewResSuffix = iNewResSuffix + 1;

            }



            string sNewResRef = sResRef + iNewResSuffix.ToString();



            INWN2Template myExistingBluePrint = new NWN2PlaceableBlueprint();



            myExistingBluePrint = BlueprintSearch.FindPlaceableBlueprintByResRef(sResRef, true, true, true);



            myNewBluePrint.CopyFromTemplate(myExistingBluePrint);



            myNewBluePrint.BlueprintLocation = NWN2Toolset.NWN2.Data.Blueprints.NWN2BlueprintLocationType.Module;

            // The copy's tag is the new resref, so it does not share a tag with its source.
            myNewBluePrint.Tag = sNewResRef;

            myNewBluePrint.TemplateResRef = new OEIResRef(sNewResRef);



            #region Save Placeable To Mod

            // Both branches add the copy to the module's Placeables list; only the .utp directory
            // differs.
            if (!CampaignObjectStore(sPlugin))

            {

                // FIXED - Added New Support for TempDirectory for Quest FIle.

                string myFilePath = NWN2ToolsetMainForm.App.Module.TempDirectory; // New for Quest

                myNewBluePrint.Resource = new DirectoryResourceEntry(sNewResRef + ".utp", new DirectoryResourceRepository(myFilePath));

                NWN2ToolsetMainForm.App.Module.Placeables.Add(myNewBluePrint);

            }

            else

            {

                NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;

                var myFilePath = myCampaign.Repository.DirectoryName;

                myNewBluePrint.Resource = new DirectoryResourceEntry(sNewResRef + ".utp", new DirectoryResourceRepository(myFilePath));

                NWN2ToolsetMainForm.App.Module.Placeables.Add(myNewBluePrint);

            }



            // Its single OEISerialize call at the end includes the classification, name and script
            // changes.
            myNewBluePrint.ResourceName = new OEIResRef(sNewResRef);

            #endregion



            if (sPlugin == "Quest")

            {

                #region Placeable Classification



                if (myQuestConfig.OrganizeBlueprints == "TRUE")

                {

                    myNewBluePrint.Classification = "Rendalio Quest|" + sClassification + "|" + sAppendClassification;

                }



                string newname = "";

                if (myQuestConfig.QuestIDOnBluePrints == "TRUE")

                {

                    newname = myNewBluePrint.LocalizedName + " {Quest}";

                    myNewBluePrint.LocalizedName.SetString(Utility.RemoveSlashesString(newname), BWLanguages.CurrentLanguage, BWLanguages.Gender.Male);

                }



                // Any sOnUsedScript passed in is replaced here, so for Quest only bNPC1 decides
                // the script. No conversation is attached in this method.
                if (bNPC1)

                {

                    sOnUsedScript = "leg_quest_openquestplaceable";

                }

                else

                {

                    sOnUsedScript = "leg_quest_placeables";

                }

                OEIResRef myScriptResRef = new OEIResRef(sOnUsedScript);

                ushort myScriptBaseType = BWResourceTypes.GetResourceType("nss");



                IResourceEntry myOnUsedScript;

                // The script is looked up in the campaign repository when CampaignLevel is exactly
                // "TRUE", and in the module repository otherwise.
                if (myMasterConfig.CampaignLevel == "TRUE")

                {

                    NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;

                    myOnUsedScript = myCampaign.Repository.FindResource(myScriptResRef, myScriptBaseType);

                }

                else

                {

                    myOnUsedScript = NWN2ToolsetMainForm.App.Module.Repository.FindResource(myScriptResRef, myScriptBaseType);

                }



                #endregion



                // Passed the new resref and the placeable type, so it is given the copy and not
                // the source blueprint.
                Quests.RemoveBluePrintQuestVars(sNewResRef, BluePrintType.Placeable, "ALL", true, "", false);

                myNewBluePrint.OnUsed = myOnUsedScript;

                // Plot, Static and Usable are set after CopyFromTemplate, so for Quest placeables
                // the source's values for these flags do not carry over.
                myNewBluePrint.Plot = true;



                myNewBluePrint.Static = false;



                myNewBluePrint.Usable = true;

            }



            // One serialization covers the copy, the Quest edits and the OnUsed script.
            myNewBluePrint.OEISerialize();



            myNewBluePrint.Resource.Repository.Dispose();



            return myNewBluePrint;

        }



        /// <summary>
        /// Clones the creature found by sResRef under the first free numbered resref, which becomes
        /// its tag, template resref, file name and resource name. It runs
        /// Scripts.UpdateCreatureScripts and saves the copy. For Quest it then calls
        /// Quests.RemoveBluePrintQuestVars, may reclassify the copy and suffix its name, and with
        /// bQuestConvo attaches the quest conversation plus the bump and walk-rate settings before
        /// serializing.
        /// </summary>
        public static NWN2CreatureBlueprint CreateCreatureCopy(string sResRef, string sClassification, bool bQuestConvo, string sAppendClassification, string sPlugin)

        {

            QuestConfig myQuestConfig = new QuestConfig();

            MasterConfig myMasterConfig = new MasterConfig();



            NWN2CreatureBlueprint myNewBluePrint = new NWN2CreatureBlueprint();



            int iNewResSuffix = 0;



            // Numbered search over creature blueprints: with "guard0" taken and "guard1" free, the
            // copy becomes "guard1".
            while (BlueprintSearch.FindCreatureBlueprintByResRef(sResRef + iNewResSuffix.ToString(), true, true, true) != null)

            {

                iNewResSuffix = iNewResSuffix + 1;

            }



            string sNewResRef = sResRef + iNewResSuffix.ToString();



            INWN2Template myExistingBluePrint = new NWN2CreatureBlueprint();



            myExistingBluePrint = BlueprintSearch.FindCreatureBlueprintByResRef(sResRef, true, true, true);



            myNewBluePrint.CopyFromTemplate(myExistingBluePrint);



            myNewBluePrint.BlueprintLocation = NWN2Toolset.NWN2.Data.Blueprints.NWN2BlueprintLocationType.Module;

            myNewBluePrint.Tag = sNewResRef;

            myNewBluePrint.TemplateResRef = new OEIResRef(sNewResRef);



            // Runs right after the copy and tag change and before saving. The Quest edits below
            // come after it, and all of them reach the serialized file.
            Scripts.UpdateCreatureScripts(myNewBluePrint);



            #region Save Creature To Mod

            if (!CampaignObjectStore(sPlugin))

            {

                // FIXED - Added New Support for TempDirectory for Quest FIle.

                string myFilePath = NWN2ToolsetMainForm.App.Module.TempDirectory; // New for Quest

                myNewBluePrint.Resource = new DirectoryResourceEntry(sNewResRef + ".utc", new DirectoryResourceRepository(myFilePath));

                NWN2ToolsetMainForm.App.Module.Creatures.Add(myNewBluePrint);

            }

            else

            {

                NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;

                var myFilePath = myCampaign.Repository.DirectoryName;

                myNewBluePrint.Resource = new DirectoryResourceEntry(sNewResRef + ".utc", new DirectoryResourceRepository(myFilePath));

                NWN2ToolsetMainForm.App.Module.Creatures.Add(myNewBluePrint);

            }



            myNewBluePrint.ResourceName = new OEIResRef(sNewResRef);

            #endregion



            if (sPlugin == "Quest")

            {

                #region Creature Classification



                // Passed the copy's resref and the creature type, before the classification is
                // changed.
                Quests.RemoveBluePrintQuestVars(sNewResRef, BluePrintType.Creature, "ALL", true, "", false);



                if (myQuestConfig.OrganizeBlueprints == "TRUE")

                {

                    sClassification = "Rendalio Quest|" + sClassification + "|" + sAppendClassification;

                    myNewBluePrint.Classification = sClassification;

                }

                #endregion



                #region Quest ID

                if (myQuestConfig.QuestIDOnBluePrints == "TRUE")

                {

                    // Names are read as strings with quotes stripped. A non-empty last name takes
                    // the suffix; otherwise the first name does. For example, first "Mara" and
                    // last "" gives first "Mara {Quest}".
                    string sFirstName = Utility.StripQuotes(myNewBluePrint.FirstName + "");

                    string sLastName = Utility.StripQuotes(myNewBluePrint.LastName + "");



                    if (sLastName != "")

                    {

                        sLastName = sLastName + " {Quest}";

                        myNewBluePrint.LastName.SetString(sLastName, BWLanguages.CurrentLanguage, BWLanguages.Gender.Male);

                    }

                    else

                    {

                        sFirstName = sFirstName + " {Quest}";

                        myNewBluePrint.FirstName.SetString(sFirstName, BWLanguages.CurrentLanguage, BWLanguages.Gender.Male);

                    }

                }

                #endregion



                #region AI Stuff/ Quest Indicators

                // Same conversation and QuestIcons handling as CreateCreature, applied to the
                // copy.
                if (bQuestConvo == true)

                {

                    ushort myConvoType = BWResourceTypes.GetResourceType("dlg");



                    OEIResRef myConvoResRef = new OEIResRef("leg_quest_mainconvo");



                    IResourceEntry myConvo;

                    if (myMasterConfig.CampaignLevel == "TRUE")

                    {

                        NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;

                        myConvo = myCampaign.Repository.FindResource(myConvoResRef, myConvoType);

                    }

                    else

                    {

                        myConvo = NWN2ToolsetMainForm.App.Module.Repository.FindResource(myConvoResRef, myConvoType);

                    }



                    myNewBluePrint.Conversation = myConvo;



                    // LEG_SPAWN_NoCollide equal to "1" gives NoBump and anything else gives Small.
                    // The walk rate is then set to creaturespeed row 1 in either case.
                    if (myQuestConfig.QuestIcons == "TRUE")

                    {



                        // Check for NoCollide

                        if (ModAreaVars.GetModuleVariable(NWN2ToolsetMainForm.App.Module.ModuleInfo, "LEG_SPAWN_NoCollide", "Integer") == "1")

                        {

                            myNewBluePrint.BumpState = NWN2Toolset.NWN2.Data.Templates.CreatureBumpState.NoBump;

                        }

                        else

                        {

                            //Creature Bump State set to Small.

                            myNewBluePrint.BumpState = NWN2Toolset.NWN2.Data.Templates.CreatureBumpState.Small;

                        }



                        myNewBluePrint.WalkRate = new TwoDAReference("creaturespeed", "label", true, 1);



                    }

                }

                #endregion

            }



            // Serialized after the Quest classification, name and conversation edits above, so
            // the file holds them.
            myNewBluePrint.OEISerialize();

            myNewBluePrint.Resource.Repository.Dispose();



            return myNewBluePrint;

        }



        /// <summary>
        /// Edits a caller-supplied item blueprint in place. It sets TemplateResRef to the
        /// blueprint's ResourceName and may add the cast-spell property. For Quest it may also mark
        /// the item undroppable and plot, reclassify it and tag its name. It neither serializes nor
        /// registers anything, so keeping the changes is up to the caller.
        /// </summary>
        public static void UseExistingItem(NWN2ItemBlueprint myItemBluePrint, bool bNPC1, string sClassification, string sAppendClassification, string sPlugin)

        {

            QuestConfig myQuestConfig = new QuestConfig();



            // Keeps the template resref equal to the resource name the blueprint already has.
            myItemBluePrint.TemplateResRef = myItemBluePrint.ResourceName;



            #region Item Mods

            // bNPC1 takes priority: when it is true, the no-drop settings in the else-if branch
            // are skipped even for Quest.
            if (bNPC1)

            {

                // Spell cast is cast 100%

                // Persistant light for debugging

                NWN2ItemPropertyInfo myItemProperty = new NWN2ItemPropertyInfo();



                TwoDAReference mySubtype = new TwoDAReference("iprp_spells", "Label", false, 335);

                TwoDAReference myCostValue = new TwoDAReference("iprp_chargecost", "Label", false, 13);

                TwoDAReference myItemPropertyType = new TwoDAReference("itemprops", "Label", false, 15);



                myItemProperty.PropertyName = myItemPropertyType;



                myItemProperty.Subtype = mySubtype;



                myItemProperty.CostValue = myCostValue;



                bool bFoundSpell = false;



                for (int i = 0; i < myItemBluePrint.Properties.Count; i++)

                {

                    if ((myItemBluePrint.Properties[i].PropertyName + "") == "Cast_Spell" || (myItemBluePrint.Properties[i].PropertyName + "") == "Cast Spell")

                    {

                        bFoundSpell = true;

                    }

                }



                if (!bFoundSpell)

                {

                    myItemBluePrint.Properties.Add(myItemProperty);



                    NWN2ItemTemplateData.ItemPropActivePref myActiveProperty = (NWN2ItemTemplateData.ItemPropActivePref)1;



                    myItemBluePrint.ItemPropActivePreference = (NWN2ItemTemplateData.ItemPropActivePref)myActiveProperty;

                }

            }

            //if Quest and config item Not Drop

            else if (sPlugin == "Quest" && myQuestConfig.QuestItemsNoDrop == "TRUE")

            {

                // Reached only when bNPC1 is false, the plugin is Quest and QuestItemsNoDrop is
                // exactly "TRUE".
                myItemBluePrint.Droppable = false;

                myItemBluePrint.Plot = true;

            }

            #endregion



            #region Item Classification

            if (sPlugin == "Quest")

            {

                // Reads OrganizeExistingBlueprints, a separate setting from the OrganizeBlueprints
                // used for new blueprints.
                if (myQuestConfig.OrganizeExistingBlueprints == "TRUE")

                {

                    sClassification = "Rendalio Quest|" + sClassification + "|" + sAppendClassification;

                    myItemBluePrint.Classification = sClassification;

                }



                #region Quest ID

                if (myQuestConfig.QuestIDOnExistingBluePrints == "TRUE")

                {

                    string sBuildString = Utility.StripQuotes(myItemBluePrint.LocalizedName + "");

                    // In .NET regex, braces that do not form a valid quantifier match literally,
                    // so this looks for the exact text " {Quest}". "Ring {Quest}" is left as it
                    // is, while "Ring" becomes "Ring {Quest}".
                    if (!Regex.Match(sBuildString, " {Quest}").Success)

                    {

                        sBuildString = sBuildString + " {Quest}";

                        myItemBluePrint.LocalizedName.SetString(Utility.RemoveSlashesString(sBuildString), BWLanguages.CurrentLanguage, BWLanguages.Gender.Male);

                    }

                }

                #endregion

            }



            #endregion

        }



        /// <summary>
        /// Edits a caller-supplied placeable in place. TemplateResRef follows ResourceName, and
        /// fixed use, lock, HP and trap values are applied for every plugin. For Quest it may
        /// reclassify the placeable and tag its name, and it sets OnUsed to a quest script. When
        /// bNPC1 is true it also adds the main quest conversation. Nothing is serialized.
        /// </summary>
        public static void UseExistingPlaceable(NWN2PlaceableBlueprint myBluePrint, bool bNPC1, string sClassification, string sAppendClassification, string sPlugin)

        {

            QuestConfig myQuestConfig = new QuestConfig();

            MasterConfig myMasterConfig = new MasterConfig();



            myBluePrint.TemplateResRef = myBluePrint.ResourceName;



            #region Spawn in AI Stuff

            // Unlike CreatePlaceable, these defaults leave Plot and Tint alone and set the trap
            // active and recoverable.
            myBluePrint.Usable = true;



            myBluePrint.HasInventory = false;



            myBluePrint.Faction = 0;

            myBluePrint.Interruptable = true;



            myBluePrint.InventorySize = 136;



            myBluePrint.OpenLockDC = 18;



            myBluePrint.CurrentHP = 15;



            myBluePrint.FortitudeSave = 16;



            myBluePrint.Hardness = 5;



            myBluePrint.HitPoints = 15;



            myBluePrint.DisarmDC = 15;



            myBluePrint.TrapDetectable = true;



            myBluePrint.TrapDisarmable = true;



            myBluePrint.TrapOneShot = true;



            myBluePrint.TrapActive = true;



            myBluePrint.TrapRecoverable = true;



            myBluePrint.Static = false;



            #endregion



            if (sPlugin == "Quest")

            {

                #region Placeable Classification



                if (myQuestConfig.OrganizeExistingBlueprints == "TRUE")

                {

                    sClassification = "Rendalio Quest|" + sClassification + "|" + sAppendClassification;

                    myBluePrint.Classification = sClassification;

                }



                #region Quest ID

                if (myQuestConfig.QuestIDOnExistingBluePrints == "TRUE")

                {

                    // Same literal " {Quest}" check as UseExistingItem, so repeated calls do not
                    // stack suffixes.
                    string sBuildString = Utility.StripQuotes(myBluePrint.LocalizedName + "");

                    if (!Regex.Match(sBuildString, " {Quest}").Success)

                    {

                        sBuildString = sBuildString + " {Quest}";

                        myBluePrint.LocalizedName.SetString(Utility.RemoveSlashesString(sBuildString), BWLanguages.CurrentLanguage, BWLanguages.Gender.Male);

                    }

                }

                #endregion



                string sOnUsedScript = "";



                // bNPC1 picks leg_quest_openquestplaceable together with the conversation;
                // otherwise leg_quest_placeables is used. No caller-supplied script is accepted in
                // this method.
                if (bNPC1)

                {

                    sOnUsedScript = "leg_quest_openquestplaceable";

                    ushort myConvoType = BWResourceTypes.GetResourceType("dlg");



                    OEIResRef myConvoResRef = new OEIResRef("leg_quest_mainconvo");



                    IResourceEntry myConvo;

                    if (myMasterConfig.CampaignLevel == "TRUE")

                    {

                        NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;

                        myConvo = myCampaign.Repository.FindResource(myConvoResRef, myConvoType);

                    }

                    else

                    {

                        myConvo = NWN2ToolsetMainForm.App.Module.Repository.FindResource(myConvoResRef, myConvoType);

                    }



                    myBluePrint.Conversation = myConvo;

                }

                else

                {

                    sOnUsedScript = "leg_quest_placeables";

                }

                OEIResRef myScriptResRef = new OEIResRef(sOnUsedScript);

                ushort myScriptBaseType = BWResourceTypes.GetResourceType("nss");



                IResourceEntry myOnUsedScript;



                // The repository searched is chosen by CampaignLevel, just as for the conversation
                // above.
                if (myMasterConfig.CampaignLevel == "TRUE")

                {

                    NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;

                    myOnUsedScript = myCampaign.Repository.FindResource(myScriptResRef, myScriptBaseType);

                }

                else

                {

                    myOnUsedScript = NWN2ToolsetMainForm.App.Module.Repository.FindResource(myScriptResRef, myScriptBaseType);

                }



                myBluePrint.OnUsed = myOnUsedScript;

                #endregion

            }

        }



        /// <summary>
        /// Edits a caller-supplied creature in place. TemplateResRef follows ResourceName. For
        /// Quest it may reclassify the creature and tag its name, and with bQuestConvo it attaches
        /// the quest conversation and bump and walk-rate settings. Scripts.UpdateCreatureScripts
        /// always runs last, and nothing is serialized.
        /// </summary>
        public static void UseExistingCreature(NWN2CreatureBlueprint myBluePrint, bool bQuestConvo, string sClassification, string sAppendClassification, string sPlugin)

        {

            MasterConfig myMasterConfig = new MasterConfig();

            QuestConfig myQuestConfig = new QuestConfig();



            myBluePrint.TemplateResRef = myBluePrint.ResourceName;



            #region Spawn In AI Stuffs Quests only

            if (sPlugin == "Quest")

            {

                if (myQuestConfig.OrganizeExistingBlueprints == "TRUE")

                {

                    sClassification = "Rendalio Quest|" + sClassification + "|" + sAppendClassification;

                    myBluePrint.Classification = sClassification;

                }



                #region Quest ID

                if (myQuestConfig.QuestIDOnExistingBluePrints == "TRUE")

                {

                    string sFirstName = Utility.StripQuotes(myBluePrint.FirstName + "");

                    string sLastName = Utility.StripQuotes(myBluePrint.LastName + "");



                    if (sLastName != "")

                    {

                        // This test looks for "Quest" anywhere in the name, case-sensitively, so a
                        // last name such as "Questgiver" gets no suffix.
                        if (!Regex.Match(sLastName, "Quest").Success)

                        {

                            sLastName = sLastName + " {Quest}";

                            myBluePrint.LastName.SetString(sLastName, BWLanguages.CurrentLanguage, BWLanguages.Gender.Male);

                        }

                    }

                    else

                    {

                        // Same check on the first name, used only when the last name is empty.
                        if (!Regex.Match(sFirstName, "Quest").Success)

                        {

                            sFirstName = sFirstName + " {Quest}";

                            myBluePrint.FirstName.SetString(sFirstName, BWLanguages.CurrentLanguage, BWLanguages.Gender.Male);

                        }

                    }

                }

                #endregion



                if (bQuestConvo == true)

                {

                    ushort myConvoType = BWResourceTypes.GetResourceType("dlg");



                    OEIResRef myConvoResRef = new OEIResRef("leg_quest_mainconvo");



                    IResourceEntry myConvo;

                    if (myMasterConfig.CampaignLevel == "TRUE")

                    {

                        NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;

                        myConvo = myCampaign.Repository.FindResource(myConvoResRef, myConvoType);

                    }

                    else

                    {

                        myConvo = NWN2ToolsetMainForm.App.Module.Repository.FindResource(myConvoResRef, myConvoType);

                    }



                    myBluePrint.Conversation = myConvo;



                    if (myQuestConfig.QuestIcons == "TRUE")

                    {

                        // Check for NoCollide

                        if (ModAreaVars.GetModuleVariable(NWN2ToolsetMainForm.App.Module.ModuleInfo, "LEG_SPAWN_NoCollide", "Integer") == "1")

                        {

                            myBluePrint.BumpState = NWN2Toolset.NWN2.Data.Templates.CreatureBumpState.NoBump;

                        }

                        else

                        {

                            //Creature Bump State set to Small.

                            myBluePrint.BumpState = NWN2Toolset.NWN2.Data.Templates.CreatureBumpState.Small;

                        }

                        myBluePrint.WalkRate = new TwoDAReference("creaturespeed", "label", true, 1);

                    }

                }

            }

            #endregion



            // Runs for every plugin, after the Quest edits, as the last step.
            Scripts.UpdateCreatureScripts(myBluePrint);

        }



        /// <summary>
        /// Builds a non-usable placeable for a crier queue, named sName and tagged sTag. It has
        /// faction 1, is walkable and has active, recoverable trap settings. It is saved into the
        /// module's temp directory without consulting the plugin settings, added to the module's
        /// Placeables, serialized and returned.
        /// </summary>
        public static NWN2PlaceableBlueprint CreateCrierQueuePlaceable(string sName, string sTag, int iType)

        {

            NWN2PlaceableBlueprint myBluePrint = new NWN2PlaceableBlueprint();



            myBluePrint.BlueprintLocation = NWN2Toolset.NWN2.Data.Blueprints.NWN2BlueprintLocationType.Module;

            myBluePrint.Appearance = new TwoDAReference("placeables", "label", true, iType);

            myBluePrint.LocalizedName = new OEIExoLocString();

            myBluePrint.LocalizedName.SetString(sName, BWLanguages.CurrentLanguage, BWLanguages.Gender.Male);

            myBluePrint.Tag = sTag;

            myBluePrint.TemplateResRef = new OEIResRef(sTag);

            Color myBlack = Color.FromName("Black");

            OEITintSet myTint = new OEITintSet(myBlack, myBlack, myBlack);



            myBluePrint.Plot = true;



            myBluePrint.Static = false;



            myBluePrint.Usable = false;



            myBluePrint.HasInventory = false;



            // Faction 1 here, where the quest placeables use 0.
            myBluePrint.Faction = 1;



            myBluePrint.Tint = myTint;



            myBluePrint.Interruptable = true;



            myBluePrint.InventorySize = 136;



            myBluePrint.OpenLockDC = 18;



            myBluePrint.CurrentHP = 15;



            myBluePrint.FortitudeSave = 16;



            myBluePrint.Hardness = 5;



            myBluePrint.HitPoints = 15;



            myBluePrint.DisarmDC = 15;



            myBluePrint.TrapDetectable = true;



            myBluePrint.TrapDisarmable = true;



            myBluePrint.TrapOneShot = true;



            myBluePrint.TrapActive = true;



            myBluePrint.TrapRecoverable = true;



            myBluePrint.IsWalkable = true;



            // Each queue gets its own folder level: tag "crier_town" gives "Rendalio Info|Crier
            // Queues|crier_town".
            myBluePrint.Classification = "Rendalio Info|Crier Queues|" + sTag;



            #region Save Placeable To Mod

            // There is no CampaignObjectStore call, so this blueprint always goes to the module
            // temp directory.
            var myFilePath = NWN2ToolsetMainForm.App.Module.TempDirectory; // New for Quest

            myBluePrint.Resource = new DirectoryResourceEntry(myBluePrint + ".utp", new DirectoryResourceRepository(myFilePath));

            NWN2ToolsetMainForm.App.Module.Placeables.Add(myBluePrint);

            #endregion



            // ResourceName and TemplateResRef both come from sTag.
            myBluePrint.ResourceName = new OEIResRef(sTag);



            myBluePrint.OEISerialize();



            myBluePrint.Resource.Repository.Dispose();



            return myBluePrint;

        }



        /// <summary>
        /// Builds a static camera blueprint, always saved in the module temp directory and added to
        /// the module's StaticCameras, and returns it. Its tag carries an "_x" suffix, while the
        /// template resref and resource name use the bare sTag.
        /// </summary>
        public static NWN2StaticCameraBlueprint CreateStaticCamera(string sName, string sTag)

        {

            NWN2StaticCameraBlueprint myScriptStaticCameraBluePrint = new NWN2StaticCameraBlueprint();



            myScriptStaticCameraBluePrint.BlueprintLocation = NWN2Toolset.NWN2.Data.Blueprints.NWN2BlueprintLocationType.Module;

            myScriptStaticCameraBluePrint.LocalizedName = new OEIExoLocString();

            myScriptStaticCameraBluePrint.LocalizedName.SetString(sName, BWLanguages.CurrentLanguage, BWLanguages.Gender.Male);

            // For sTag "intro": tag "intro_x", TemplateResRef and ResourceName "intro",
            // classification "Rendalio Info|Scenes|intro".
            myScriptStaticCameraBluePrint.Tag = sTag + "_x";

            myScriptStaticCameraBluePrint.TemplateResRef = new OEIResRef(sTag);

            myScriptStaticCameraBluePrint.Classification = "Rendalio Info|Scenes|" + sTag;



            #region Save Camera To Mod



            // No plugin or campaign check is made, so the temp directory is always used.
            var myFilePath = NWN2ToolsetMainForm.App.Module.TempDirectory; // New for Quest

            myScriptStaticCameraBluePrint.Resource = new DirectoryResourceEntry(myScriptStaticCameraBluePrint + ".usc", new DirectoryResourceRepository(myFilePath));

            NWN2ToolsetMainForm.App.Module.StaticCameras.Add(myScriptStaticCameraBluePrint);





            #endregion



            myScriptStaticCameraBluePrint.ResourceName = new OEIResRef(sTag);



            // Serialized once ResourceName is set, then the repository backing the entry is
            // disposed.
            myScriptStaticCameraBluePrint.OEISerialize();



            myScriptStaticCameraBluePrint.Resource.Repository.Dispose();



            return myScriptStaticCameraBluePrint;

        }



    }

}
