/*
 * Static helpers for a crafting editor in the NWN2 toolset. One group moves between an item's
 * display name and its tag or resref to fill WinForms controls, and another resets and checks
 * recipe entry fields. A third group builds placeable and creature blueprints. Each builder gives
 * its blueprint fixed stats, a "Rendalio Craft|...|..." classification path and, for all but the
 * basic trainer, a script or conversation looked up in the campaign or module repository. It then
 * stores the blueprint in the module or campaign and serializes it. Each method builds its own
 * MasterConfig or CraftConfig and reads string flags from it, and no state is kept between calls.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using OEIShared.Utils;
using OEIShared.IO;
using OEIShared.IO.TwoDA;
using OEIShared.Ini;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Factions;
using NWN2Toolset.NWN2.Data.Waypoints;
using NWN2Toolset.NWN2.TypeConverters;
using NWN2Toolset.NWN2.Helpers;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.Data.Campaign;

namespace syvevia
{
  /// <summary>
  /// Holds no fields, so every method works only on its arguments, the config objects it builds and
  /// the toolset's global blueprint and module state.
  /// </summary>
  public class Craft
  {
        /// <summary>
        /// Rewrites the Classification path of one existing item blueprint, found by tag when bTag
        /// is true and by resref otherwise. For example, skill "Smithing" and classification
        /// "Ingots" give "Rendalio Craft|Smithing|Ingots".
        /// </summary>
        public static void UpdateItemClassification(string sResRef, string sSkillName, string sClassification, bool bTag)
        {
            // A new CraftConfig is built on every call rather than kept from an earlier one.
            CraftConfig xCraftConfig = new CraftConfig();
            // The flag must equal "TRUE" exactly, so "true" or an unset value leaves the item
            // untouched. An empty resref also skips the lookup entirely.
            if (xCraftConfig.ReOrg == "TRUE" && sResRef != "")
            {
                NWN2ItemBlueprint itemWorking = null;
                if (bTag)
                    itemWorking = BlueprintSearch.FindItemBlueprintByTag(sResRef);
                else
                    itemWorking = BlueprintSearch.FindItemBlueprintByResRef(sResRef, true, true, true);
                // When no blueprint matches, nothing changes and the caller gets no signal.
                if (itemWorking == null)
                    return;
                // An empty skill name drops the middle level, giving "Rendalio
                // Craft|<classification>".
                if (sSkillName != "")
                    itemWorking.Classification = "Rendalio Craft|" + sSkillName + "|" + sClassification;
                else
                    itemWorking.Classification = "Rendalio Craft|" + sClassification;
            }
        }

        /// <summary>
        /// Turns the display name in the combo box into the item's tag (bTag true) or resref and
        /// shows it in the label. It compares the quote-stripped localized name of every item
        /// blueprint with the combo text.
        /// </summary>
        public static void RefreshItemDetail(ComboBox comboboxIngredient, Label labelIngTag, bool bTag)
        {
            if (comboboxIngredient.Text == "")
            {
                // Empty combo text clears the label without scanning the blueprints.
                labelIngTag.Text = "";
            }
            else
            {
                foreach (NWN2ItemBlueprint itemBlueprint in NWN2GlobalBlueprintManager.GetBlueprintsOfType(NWN2ObjectType.Item))
                {
                    // The first blueprint in enumeration order whose name matches wins, so
                    // duplicate display names resolve to whichever comes first. If none match, the
                    // label keeps its previous text.
                    if (Utility.StripQuotes(itemBlueprint.LocalizedName.ToString()) == comboboxIngredient.Text)
                    {

                        if (bTag)
                            labelIngTag.Text = Utility.StripQuotes(itemBlueprint.Tag.ToString());
                        else
                            labelIngTag.Text = Utility.StripQuotes(itemBlueprint.ResourceName.ToString());
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same lookup as the two-control overload, but also copies the matched item's icon into a
        /// second label.
        /// </summary>
        public static void RefreshItemDetail(ComboBox comboboxIngredient, Label labelIngTag, Label labelSuccessIcon, bool bTag)
        {
            if (comboboxIngredient.Text == "")
            {
                labelIngTag.Text = "";
                // Both labels are cleared together so the tag and icon never show values from
                // different items.
                labelSuccessIcon.Text = "";
            }
            else
            {
                foreach (NWN2ItemBlueprint itemBlueprint in NWN2GlobalBlueprintManager.GetBlueprintsOfType(NWN2ObjectType.Item))
                {
                    if (Utility.StripQuotes(itemBlueprint.LocalizedName.ToString()) == comboboxIngredient.Text)
                    {

                        if (bTag)
                            labelIngTag.Text = Utility.StripQuotes(itemBlueprint.Tag.ToString());
                        else
                            labelIngTag.Text = Utility.StripQuotes(itemBlueprint.ResourceName.ToString());
                        // The icon is set from the same matched blueprint, right before the loop
                        // stops at the first match.
                        labelSuccessIcon.Text = Utility.StripQuotes(itemBlueprint.Icon.ToString());
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Goes the opposite way from RefreshItemDetail: from a tag (bTag true) or resref to the
        /// display name shown in the combo box.
        /// </summary>
        public static void Recipe_RefreshComboBox(string sText, ComboBox combobox, bool bTag)
        {
            // With empty input, or when the lookup finds nothing, the combo box keeps whatever
            // text it already had.
            if (sText != "")
            {
                INWN2Blueprint itemBlueprint = null;
                if (!bTag)
                    itemBlueprint = BlueprintSearch.FindItemBlueprintByResRef(sText, true, true, true);
                else
                    itemBlueprint = BlueprintSearch.FindItemBlueprintByTag(sText);
                if (itemBlueprint != null)
                {
                    // The search result is typed as INWN2Blueprint, so it is cast to reach
                    // LocalizedName.
                    NWN2ItemBlueprint itemWorking = (NWN2ItemBlueprint)itemBlueprint;
                    combobox.Text = Utility.StripQuotes(itemWorking.LocalizedName.ToString());
                }
            }
        }

        /// <summary>
        /// Switches a recipe row between free-text entry (two text boxes) and picking from the
        /// combo box with its detail label. Whichever way it switches, all four controls are
        /// emptied, so no stale value survives the toggle.
        /// </summary>
        public static void Recipe_RefreshFields(TextBox textbox1, bool bTextBoxesVisible, TextBox textbox2, ComboBox combobox1, Label label1)
        {
            if (bTextBoxesVisible)
            {
                textbox1.Text = "";
                textbox1.Visible = true;
                textbox2.Text = "";
                textbox2.Visible = true;
                combobox1.Visible = false;
                // Index -1 deselects any item in the combo box; clearing Text alone would leave a
                // selection in place.
                combobox1.SelectedIndex = -1;
                label1.Visible = false;
                label1.Text = "";
            }
            else
            {
                textbox1.Visible = false;
                textbox1.Text = "";
                textbox2.Visible = false;
                textbox2.Text = "";
                combobox1.SelectedIndex = -1;
                combobox1.Visible = true;
                label1.Text = "";
                label1.Visible = true;
            }
        }

        /// <summary>
        /// Does the same toggle as the five-control overload, plus a stack check box that is shown
        /// only in text-box mode.
        /// </summary>
        public static void Recipe_RefreshFields(TextBox textbox1, bool bTextBoxesVisible, TextBox textbox2, ComboBox combobox1, Label label1, CheckBox checkboxstack)
        {
            Recipe_RefreshFields(textbox1, bTextBoxesVisible, textbox2, combobox1, label1);
            if (bTextBoxesVisible)
            { checkboxstack.Visible = true; }
            else
            { checkboxstack.Visible = false; }
            // The check box is unchecked in both modes, so a hidden box never keeps a checked
            // state.
            checkboxstack.Checked = false;
        }

        /// <summary>
        /// Returns false when an ingredient name has no tag, or when the quantity is empty. For
        /// example, an empty name, an empty tag and quantity "3" pass, but the name "Iron" with no
        /// tag fails.
        /// </summary>
        public static bool Recipe_VerifyIngredients(TextBox textboxIngredient, TextBox textboxTag, MaskedTextBox textboxQty)
        {
            if (textboxIngredient.Text != "" && textboxTag.Text == "")
            { return false; }
            if (textboxQty.Text == "")
            { return false; }
            return true;
        }

        /// <summary>
        /// Builds a "Resource" placeable: iType is the row in the placeables 2DA used for
        /// appearance. The OnUsed script is chosen by bInfoActive. The blueprint is stored and
        /// serialized as &lt;sTag&gt;.utp before it is returned.
        /// </summary>
        public static NWN2PlaceableBlueprint CreateResourcePlaceable(string sName, string sTag, int iType, bool bInfoActive, string sSkill)
        {
            NWN2PlaceableBlueprint placeableBlueprint = new NWN2PlaceableBlueprint();
            MasterConfig xMasterConfig = new MasterConfig();
            CraftConfig xCraftConfig = new CraftConfig();
            // A non-empty skill becomes a middle category level. "Smithing" gives "Rendalio
            // Craft|Smithing|Resource", while an empty skill gives "Rendalio Craft|Resource".
            if (sSkill != "")
            {
                sSkill = "|" + sSkill;
            }

            placeableBlueprint.BlueprintLocation = NWN2BlueprintLocationType.Module;
            // iType is taken as a row number of placeables.2DA, read through its "label" column.
            placeableBlueprint.Appearance = new TwoDAReference(@"placeables", "label", true, iType);
            placeableBlueprint.LocalizedName = new OEIExoLocString();
            // The name is set only for the current toolset language, with the masculine gender
            // form.
            placeableBlueprint.LocalizedName.SetString(sName, BWLanguages.CurrentLanguage, BWLanguages.Gender.Masculine);
            placeableBlueprint.Tag = sTag;
            // The tag also serves as the template resref and, below, as the file name and resource
            // name, so it must be valid as a resref.
            placeableBlueprint.TemplateResRef = new OEIResRef(sTag);
            // All three tint channels get the same black color.
            Color color = Color.FromName("Black");
            OEITintSet oeiTintSet = new OEITintSet(color, color, color);

            // The fixed stat values from here through Classification are identical in all three
            // placeable builders, so a change made here may need to be repeated in the other two.
            placeableBlueprint.Plot = true;
            placeableBlueprint.Static = false;
            placeableBlueprint.Usable = true;
            placeableBlueprint.HasInventory = false;
            placeableBlueprint.Faction = 0;
            placeableBlueprint.Tint = oeiTintSet;
            placeableBlueprint.Interruptable = true;
            placeableBlueprint.InventorySize = (short)136;
            placeableBlueprint.OpenLockDC = (byte)18;
            placeableBlueprint.CurrentHP = (short)15;
            placeableBlueprint.FortitudeSave = (byte)16;
            placeableBlueprint.Hardness = (byte)5;
            placeableBlueprint.HitPoints = (short)15;
            placeableBlueprint.DisarmDC = (byte)15;
            placeableBlueprint.TrapDetectable = true;
            placeableBlueprint.TrapDisarmable = true;
            placeableBlueprint.TrapOneShot = true;
            placeableBlueprint.TrapActive = true;
            placeableBlueprint.TrapRecoverable = true;
            placeableBlueprint.Classification = "Rendalio Craft" + sSkill + "|Resource";

            // The empty resref is replaced in both branches and only declares the variable.
            OEIResRef resResource = new OEIResRef();
            if (bInfoActive == true)
                resResource = new OEIResRef("leg_info_progbar");
            else
                resResource = new OEIResRef("leg_craft_useresource");
            // Both scripts are looked up as compiled-script source resources of type "nss".
            ushort uResType = BWResourceTypes.GetResourceType("nss");

            IResourceEntry resTemp;
            // Only the exact string "TRUE" makes the script come from the active campaign's
            // repository; any other value uses the open module's repository.
            if (xMasterConfig.CampaignLevel == "TRUE")
            {
                resTemp = NWN2CampaignManager.Instance.ActiveCampaign.Repository.FindResource(resResource, uResType);
            }
            else
                resTemp = NWN2ToolsetMainForm.App.Module.Repository.FindResource(resResource, uResType);
            // OnUsed takes whatever entry FindResource returned for that script name.
            placeableBlueprint.OnUsed = resTemp;

            // This checks for "FALSE" rather than "TRUE", so any other value, unset included,
            // stores the blueprint in the campaign. Because this flag is separate from
            // CampaignLevel, the script may come from one place and the blueprint be stored in the
            // other.
            if (xCraftConfig.CampaignBlue == "FALSE")
            {
                string sMod = NWN2ToolsetMainForm.App.Module.TempDirectory;
                // In module mode the .utp file goes into the module's temp directory and the
                // blueprint joins the module's Placeables collection.
                placeableBlueprint.Resource = new DirectoryResourceEntry(sTag + ".utp", new DirectoryResourceRepository(sMod));
                NWN2ToolsetMainForm.App.Module.Placeables.Add(placeableBlueprint);
            }
            else
            {
                NWN2Campaign xCampaign = NWN2CampaignManager.Instance.ActiveCampaign;
                // In campaign mode the file goes into the campaign repository's directory and the
                // blueprint joins the campaign's Placeables collection.
                string sMod = xCampaign.Repository.DirectoryName;
                placeableBlueprint.Resource = new DirectoryResourceEntry(sTag + ".utp", new DirectoryResourceRepository(sMod));
                xCampaign.Placeables.Add(placeableBlueprint);
            }

            placeableBlueprint.ResourceName = new OEIResRef(sTag);
            // Serialization runs after Resource points at <sTag>.utp in the chosen directory and
            // after ResourceName is set.
            placeableBlueprint.OEISerialize();
            // This disposes the DirectoryResourceRepository made for this blueprint a few lines
            // above, not the module or campaign repository.
            placeableBlueprint.Resource.Repository.Dispose();

            return placeableBlueprint;
        }

        /// <summary>
        /// Builds a "Stations" placeable in the same way as CreateResourcePlaceable, but always
        /// wires the leg_craft_openstation script.
        /// </summary>
        public static NWN2PlaceableBlueprint CreateStationPlaceable(string sName, string sTag, int iType, string sSkill)
        {
            NWN2PlaceableBlueprint placeableBlueprint = new NWN2PlaceableBlueprint();
            MasterConfig xMasterConfig = new MasterConfig();
            CraftConfig xCraftConfig = new CraftConfig();
            if (sSkill != "")
            {
                sSkill = "|" + sSkill;
            }

            placeableBlueprint.BlueprintLocation = NWN2BlueprintLocationType.Module;
            placeableBlueprint.Appearance = new TwoDAReference(@"placeables", "label", true, iType);
            placeableBlueprint.LocalizedName = new OEIExoLocString();
            placeableBlueprint.LocalizedName.SetString(sName, BWLanguages.CurrentLanguage, BWLanguages.Gender.Masculine);
            placeableBlueprint.Tag = sTag;
            placeableBlueprint.TemplateResRef = new OEIResRef(sTag);
            Color color = Color.FromName("Black");
            OEITintSet oeiTintSet = new OEITintSet(color, color, color);

            placeableBlueprint.Plot = true;
            placeableBlueprint.Static = false;
            placeableBlueprint.Usable = true;
            placeableBlueprint.HasInventory = false;
            placeableBlueprint.Faction = 0;
            placeableBlueprint.Tint = oeiTintSet;
            placeableBlueprint.Interruptable = true;
            placeableBlueprint.InventorySize = (short)136;
            placeableBlueprint.OpenLockDC = (byte)18;
            placeableBlueprint.CurrentHP = (short)15;
            placeableBlueprint.FortitudeSave = (byte)16;
            placeableBlueprint.Hardness = (byte)5;
            placeableBlueprint.HitPoints = (short)15;
            placeableBlueprint.DisarmDC = (byte)15;
            placeableBlueprint.TrapDetectable = true;
            placeableBlueprint.TrapDisarmable = true;
            placeableBlueprint.TrapOneShot = true;
            placeableBlueprint.TrapActive = true;
            placeableBlueprint.TrapRecoverable = true;
            placeableBlueprint.Classification = "Rendalio Craft" + sSkill + "|Stations";

            OEIResRef resResource = new OEIResRef();
            // The station builder has no info switch, so the script name is fixed.
            resResource = new OEIResRef("leg_craft_openstation");
            ushort uResType = BWResourceTypes.GetResourceType("nss");

            IResourceEntry resTemp;
            if (xMasterConfig.CampaignLevel == "TRUE")
            {
                resTemp = NWN2CampaignManager.Instance.ActiveCampaign.Repository.FindResource(resResource, uResType);
            }
            else
                resTemp = NWN2ToolsetMainForm.App.Module.Repository.FindResource(resResource, uResType);

            placeableBlueprint.OnUsed = resTemp;
       

            // The same storage rule as in the resource builder applies: only "FALSE" targets the
            // module.
            if (xCraftConfig.CampaignBlue == "FALSE")
            {
                string sMod = NWN2ToolsetMainForm.App.Module.TempDirectory;
                placeableBlueprint.Resource = new DirectoryResourceEntry(sTag + ".utp", new DirectoryResourceRepository(sMod));
                NWN2ToolsetMainForm.App.Module.Placeables.Add(placeableBlueprint);
            }
            else
            {
                NWN2Campaign xCampaign = NWN2CampaignManager.Instance.ActiveCampaign;
                string sMod = xCampaign.Repository.DirectoryName;
                placeableBlueprint.Resource = new DirectoryResourceEntry(sTag + ".utp", new DirectoryResourceRepository(sMod));
                xCampaign.Placeables.Add(placeableBlueprint);
            }

            placeableBlueprint.ResourceName = new OEIResRef(sTag);
            placeableBlueprint.OEISerialize();
            // As in the other builders, only the per-blueprint directory repository is disposed
            // after serializing.
            placeableBlueprint.Resource.Repository.Dispose();

            return placeableBlueprint;
        }

        /// <summary>
        /// Builds a "Training" placeable in the same way as the other placeable builders, with the
        /// fixed leg_craft_recipetraining script on OnUsed.
        /// </summary>
        public static NWN2PlaceableBlueprint CreateLearningPlaceable(string sName, string sTag, int iType, string sSkill)
        {
            NWN2PlaceableBlueprint placeableBlueprint = new NWN2PlaceableBlueprint();
            MasterConfig xMasterConfig = new MasterConfig();
            CraftConfig xCraftConfig = new CraftConfig();
            
            if (sSkill != "")
            {
                sSkill = "|" + sSkill;
            }

            placeableBlueprint.BlueprintLocation = NWN2BlueprintLocationType.Module;
            placeableBlueprint.Appearance = new TwoDAReference(@"placeables", "label", true, iType);
            placeableBlueprint.LocalizedName = new OEIExoLocString();
            placeableBlueprint.LocalizedName.SetString(sName, BWLanguages.CurrentLanguage, BWLanguages.Gender.Masculine);
            placeableBlueprint.Tag = sTag;
            placeableBlueprint.TemplateResRef = new OEIResRef(sTag);
            Color color = Color.FromName("Black");
            OEITintSet oeiTintSet = new OEITintSet(color, color, color);

            placeableBlueprint.Plot = true;
            placeableBlueprint.Static = false;
            placeableBlueprint.Usable = true;
            placeableBlueprint.HasInventory = false;
            placeableBlueprint.Faction = 0;
            placeableBlueprint.Tint = oeiTintSet;
            placeableBlueprint.Interruptable = true;
            placeableBlueprint.InventorySize = (short)136;
            placeableBlueprint.OpenLockDC = (byte)18;
            placeableBlueprint.CurrentHP = (short)15;
            placeableBlueprint.FortitudeSave = (byte)16;
            placeableBlueprint.Hardness = (byte)5;
            placeableBlueprint.HitPoints = (short)15;
            placeableBlueprint.DisarmDC = (byte)15;
            placeableBlueprint.TrapDetectable = true;
            placeableBlueprint.TrapDisarmable = true;
            placeableBlueprint.TrapOneShot = true;
            placeableBlueprint.TrapActive = true;
            placeableBlueprint.TrapRecoverable = true;
            // An empty skill gives "Rendalio Craft|Training"; a skill such as "Alchemy" gives
            // "Rendalio Craft|Alchemy|Training".
            placeableBlueprint.Classification = "Rendalio Craft" + sSkill + "|Training";

            OEIResRef resResource = new OEIResRef();
                resResource = new OEIResRef("leg_craft_recipetraining");
            ushort uResType = BWResourceTypes.GetResourceType("nss");

            IResourceEntry resTemp;
            // The script lookup follows the same CampaignLevel rule as the other builders.
            if (xMasterConfig.CampaignLevel == "TRUE")
            {
                resTemp = NWN2CampaignManager.Instance.ActiveCampaign.Repository.FindResource(resResource, uResType);
            }
            else
                resTemp = NWN2ToolsetMainForm.App.Module.Repository.FindResource(resResource, uResType);
            placeableBlueprint.OnUsed = resTemp;

            if (xCraftConfig.CampaignBlue == "FALSE")
            {
                string sMod = NWN2ToolsetMainForm.App.Module.TempDirectory;
                placeableBlueprint.Resource = new DirectoryResourceEntry(sTag + ".utp", new DirectoryResourceRepository(sMod));
                NWN2ToolsetMainForm.App.Module.Placeables.Add(placeableBlueprint);
            }
            else
            {
                NWN2Campaign xCampaign = NWN2CampaignManager.Instance.ActiveCampaign;
                string sMod = xCampaign.Repository.DirectoryName;
                placeableBlueprint.Resource = new DirectoryResourceEntry(sTag + ".utp", new DirectoryResourceRepository(sMod));
                xCampaign.Placeables.Add(placeableBlueprint);
            }

            placeableBlueprint.ResourceName = new OEIResRef(sTag);
            placeableBlueprint.OEISerialize();
            placeableBlueprint.Resource.Repository.Dispose();

            return placeableBlueprint;
        }

        /// <summary>
        /// Builds a recipe-trainer creature whose appearance is row iType of the appearance 2DA and
        /// whose conversation is the dlg resource sConvo. It records as NPC local variables the
        /// skill ID and the ID of every recipe checked in the grid, then stores the creature as
        /// &lt;sTag&gt;.utc.
        /// </summary>
        public static NWN2CreatureBlueprint CreateLearningCreature(string sName, string sTag, int iType, DataGridView dataGridRecipes, string sSkillID, string sConvo, string sSkill)
        {
            NWN2CreatureBlueprint creatureBlueprint = new NWN2CreatureBlueprint();
            MasterConfig xMasterConfig = new MasterConfig();
            CraftConfig xCraftConfig = new CraftConfig();
            if (sSkill != "")
            {
                sSkill = "|" + sSkill;
            }

            creatureBlueprint.BlueprintLocation = NWN2BlueprintLocationType.Module;
            creatureBlueprint.AppearanceType = new TwoDAReference(@"appearance", "label", true, iType);
            creatureBlueprint.FirstName = new OEIExoLocString();
            creatureBlueprint.FirstName.SetString(sName, BWLanguages.CurrentLanguage, BWLanguages.Gender.Masculine);
            creatureBlueprint.Tag = sTag;
            creatureBlueprint.TemplateResRef = new OEIResRef(sTag);
            Color color = Color.FromName("Black");
            OEITintSet oeiTintSet = new OEITintSet(color, color, color);
            creatureBlueprint.Plot = true;
            creatureBlueprint.Tint = oeiTintSet;
            creatureBlueprint.Classification = "Rendalio Craft" + sSkill + "|Recipe Trainers";

            // Walk rate, class (at level 1) and sound set use fixed 2DA rows, the same values as
            // in CreateBasicTrainerCreature.
            creatureBlueprint.WalkRate = new TwoDAReference(@"creaturespeed", @"label", true, 4);
            NWN2ClassInfo nwn2ClassInfo = new NWN2ClassInfo();
            nwn2ClassInfo.Class = new TwoDAReference(@"classes", @"label", true, 20);
            nwn2ClassInfo.Level = (short)1;
            creatureBlueprint.Classes.Add(nwn2ClassInfo);
            creatureBlueprint.Classes.Remove(0);
            creatureBlueprint.SoundSetFile = new TwoDAReference(@"soundset", @"label", true, 531);
           
            // The conversation is looked up as a "dlg" resource, in the campaign or the module
            // according to CampaignLevel.
            ushort uResType = BWResourceTypes.GetResourceType("dlg");
            OEIResRef resConvo = new OEIResRef(sConvo);
            IResourceEntry resTemp;
            if (xMasterConfig.CampaignLevel == "TRUE")
            {
                resTemp = NWN2CampaignManager.Instance.ActiveCampaign.Repository.FindResource(resConvo, uResType);
            }
            else
                resTemp = NWN2ToolsetMainForm.App.Module.Repository.FindResource(resConvo,uResType);
            creatureBlueprint.Conversation = resTemp;

            // Add Recipe Learn Local Variables
            string sRecipeCount = "0";
            // LEG_CRAFT_Skill is written as an Integer, so sSkillID is expected to be numeric
            // text.
            BlueprintVars.UpdateBluePrintVariable(creatureBlueprint, "LEG_CRAFT_Skill", "Integer", sSkillID, "NPC");
            int iRecipeCount = 0;
            // Checked rows are numbered from 1 in grid order, skipping unchecked rows. For
            // example, if rows 0 and 2 are checked with RecipeIDs 12 and 40, then
            // LEG_CRAFT_Recipe1 = 12, LEG_CRAFT_Recipe2 = 40 and LEG_CRAFT_RecipeCount = 2.
            for (int i = 0; i < dataGridRecipes.Rows.Count; i++)
            {
                // Convert.ToBoolean turns a null cell value into false, so rows never touched
                // count as unchecked.
                if (Convert.ToBoolean(dataGridRecipes.Rows[i].Cells["RecipeTrain"].Value) == true)
                {
                    iRecipeCount++;
                    BlueprintVars.UpdateBluePrintVariable(creatureBlueprint, "LEG_CRAFT_Recipe" + Convert.ToString(iRecipeCount), "Integer", dataGridRecipes.Rows[i].Cells["RecipeID"].Value.ToString(), "NPC");
                }
             }
            // With no checked rows, no LEG_CRAFT_RecipeCount variable is written at all.
            if (iRecipeCount > 0)
                BlueprintVars.UpdateBluePrintVariable(creatureBlueprint, "LEG_CRAFT_RecipeCount", "Integer", Convert.ToString(iRecipeCount), "NPC");
            if (iRecipeCount < Convert.ToInt32(sRecipeCount))
            {
                for (int i = iRecipeCount + 1; i <= Convert.ToInt32(sRecipeCount); i++)
                {
                    BlueprintVars.RemoveBluePrintVariable(creatureBlueprint, "LEG_CRAFT_Recipe" + Convert.ToString(i), "Integer", "NPC");
                }
            }

            // Storage follows the same CampaignBlue rule as the placeables, but writes a .utc file
            // into the Creatures collection.
            if (xCraftConfig.CampaignBlue == "FALSE")
            {
                string sMod = NWN2ToolsetMainForm.App.Module.TempDirectory;
                creatureBlueprint.Resource = new DirectoryResourceEntry(sTag + ".utc", new DirectoryResourceRepository(sMod));
                NWN2ToolsetMainForm.App.Module.Creatures.Add(creatureBlueprint);
            }
            else
            {
                NWN2Campaign xCampaign = NWN2CampaignManager.Instance.ActiveCampaign;
                string sMod = xCampaign.Repository.DirectoryName;
                creatureBlueprint.Resource = new DirectoryResourceEntry(sTag + ".utc", new DirectoryResourceRepository(sMod));
                xCampaign.Creatures.Add(creatureBlueprint);
            }

            creatureBlueprint.ResourceName = new OEIResRef(sTag);
            creatureBlueprint.OEISerialize();
            creatureBlueprint.Resource.Repository.Dispose();

            return creatureBlueprint;
        }

        /// <summary>
        /// Builds a "Basic Skill Trainers" creature with the same fixed appearance setup as the
        /// recipe trainer, but with no conversation and no local variables. With no resource
        /// lookup, it needs only CraftConfig for deciding where to store the creature.
        /// </summary>
        public static NWN2CreatureBlueprint CreateBasicTrainerCreature(string sName, string sTag, int iType, string sSkill)
        {
            NWN2CreatureBlueprint creatureBlueprint = new NWN2CreatureBlueprint();
            CraftConfig xCraftConfig = new CraftConfig();
            if (sSkill != "")
            {
                sSkill = "|" + sSkill;
            }

            creatureBlueprint.BlueprintLocation = NWN2BlueprintLocationType.Module;
            creatureBlueprint.AppearanceType = new TwoDAReference(@"appearance", "label", true, iType);
            creatureBlueprint.FirstName = new OEIExoLocString();
            creatureBlueprint.FirstName.SetString(sName, BWLanguages.CurrentLanguage, BWLanguages.Gender.Masculine);
            creatureBlueprint.Tag = sTag;
            creatureBlueprint.TemplateResRef = new OEIResRef(sTag);
            Color color = Color.FromName("Black");
            OEITintSet oeiTintSet = new OEITintSet(color, color, color);
            creatureBlueprint.Plot = true;
            creatureBlueprint.Tint = oeiTintSet;
            // The classification path follows the "Rendalio Craft[|skill]|<category>" pattern
            // shared by every builder.
            creatureBlueprint.Classification = "Rendalio Craft" + sSkill + "|Basic Skill Trainers";

            creatureBlueprint.WalkRate = new TwoDAReference(@"creaturespeed", @"label", true, 4);
            NWN2ClassInfo nwn2ClassInfo = new NWN2ClassInfo();
            nwn2ClassInfo.Class = new TwoDAReference(@"classes", @"label", true, 20);
            nwn2ClassInfo.Level = (short)1;
            creatureBlueprint.Classes.Add(nwn2ClassInfo);
            creatureBlueprint.Classes.Remove(0);
            creatureBlueprint.SoundSetFile = new TwoDAReference(@"soundset", @"label", true, 531);
           
            // As elsewhere, only the exact value "FALSE" stores the creature in the module's temp
            // directory.
            if (xCraftConfig.CampaignBlue == "FALSE")
            {
                string sMod = NWN2ToolsetMainForm.App.Module.TempDirectory;
                creatureBlueprint.Resource = new DirectoryResourceEntry(sTag + ".utc", new DirectoryResourceRepository(sMod));
                NWN2ToolsetMainForm.App.Module.Creatures.Add(creatureBlueprint);
            }
            else
            {
                NWN2Campaign xCampaign = NWN2CampaignManager.Instance.ActiveCampaign;
                string sMod = xCampaign.Repository.DirectoryName;
                creatureBlueprint.Resource = new DirectoryResourceEntry(sTag + ".utc", new DirectoryResourceRepository(sMod));
                xCampaign.Creatures.Add(creatureBlueprint);
            }

            creatureBlueprint.ResourceName = new OEIResRef(sTag);
            creatureBlueprint.OEISerialize();
            // Disposes the per-blueprint directory repository once the .utc has been serialized.
            creatureBlueprint.Resource.Repository.Dispose();

            return creatureBlueprint;
        }

        /// <summary>
        /// Assigns the value as given, with no blueprint lookup.
        /// </summary>
        public static void TradeskillRefreshComboBox(ComboBox combobox, string sValue)
        {
            combobox.Text = sValue;
        }

        /// <summary>
        /// Appends one row (resource name, quote-stripped display name) for each placeable
        /// blueprint whose Variables collection Contains a probe variable named sVar with integer
        /// value 1.
        /// </summary>
        public static void PopulatePlaceableTable(DataGridView datagrid, string sVar)
        {
            NWN2ScriptVariable nwn2ScriptVariable = new NWN2ScriptVariable();
            nwn2ScriptVariable.Name = sVar;
            nwn2ScriptVariable.ValueInt = 1;

            // Existing rows are not cleared, so calling this twice without clearing the grid lists
            // the matches twice.
            foreach (NWN2PlaceableBlueprint placeableBlueprint in NWN2GlobalBlueprintManager.GetBlueprintsOfType(NWN2ObjectType.Placeable))
            {
                if (placeableBlueprint.Variables.Contains(nwn2ScriptVariable))
                {
                    datagrid.Rows.Add(new object[] { placeableBlueprint.ResourceName, Utility.StripQuotes(placeableBlueprint.LocalizedName.ToString())});
                }
            }
        }

        /// <summary>
        /// Looks up an item blueprint by resref across the global blueprints. If one exists, it
        /// shows a blocking warning and returns true; otherwise it returns false without any
        /// message.
        /// </summary>
        public static bool CheckItemExistsWithMsg(string sResRef)
        {
            // The text is wrapped as an OEIResRef, so it is matched as a resref, not as a tag.
            INWN2Blueprint resBlueprint = NWN2GlobalBlueprintManager.FindBlueprint(NWN2ObjectType.Item, new OEIResRef(sResRef));
            if (resBlueprint != null)
            {
                MessageBox.Show("An item with the Tag/Resref of " + sResRef + " already exists!", "Item Exists", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return true;
            }
            else
                return false;
        }
  }
}
