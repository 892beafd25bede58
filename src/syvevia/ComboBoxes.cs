/*
 * Builds the choices shown in toolset drop-downs: sorted DataViews of creature, placeable and item
 * blueprints, combo box entries drawn from 2DA tables, and sound and script resource names. The
 * 2DA fillers turn raw cells into display text and also return a list of strings. For tables whose
 * filter writes an "EMPTY_<row>" placeholder for each skipped row, list positions equal 2DA row
 * numbers even though the combo box holds fewer items. The lookup helpers map a selected text back
 * to its position in such a list, and Get2DARow and Get2DARowIndex read one cell or search one
 * column directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data;
using OEIShared.Utils;
using OEIShared.IO;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.Blueprints;
using OEIShared.IO.TwoDA;
using MySql.Data.MySqlClient;
using NWN2Toolset.NWN2.Data.Campaign;

namespace syvevia
{
    public class ComboBoxes
    {
        /// <summary>
        /// Each row pairs a blueprint's resource name with its localized name, both passed through
        /// StripQuotes, and the three flags are handed unchanged to GetBlueprintsOfType. Sorting is
        /// set on the table's DefaultView, so the returned view lists rows by Name while the table
        /// keeps insertion order and keeps rows with equal names.
        /// </summary>
        public static System.Data.DataView PopulateCreatureDataView(bool bGlobal, bool bModule, bool bCamp)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ResRef", typeof(string));
            dt.Columns.Add("Name", typeof(string));

            foreach (NWN2CreatureBlueprint Blueprint in NWN2GlobalBlueprintManager.GetBlueprintsOfType(NWN2ObjectType.Creature, bGlobal, bModule, bCamp))
            {
                dt.Rows.Add(Utility.StripQuotes(Blueprint.ResourceName.ToString()), Utility.StripQuotes(Blueprint.LocalizedName.ToString()));
            }

            dt.DefaultView.Sort = "Name";
            return dt.DefaultView;
        }

        /// <summary>
        /// Same table shape and sort as the creature view, filled from placeable blueprints.
        /// </summary>
        public static System.Data.DataView PopulatePlaceableDataView(bool bGlobal, bool bModule, bool bCamp)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ResRef", typeof(string));
            dt.Columns.Add("Name", typeof(string));

            foreach (NWN2PlaceableBlueprint Blueprint in NWN2GlobalBlueprintManager.GetBlueprintsOfType(NWN2ObjectType.Placeable, bGlobal, bModule, bCamp))
            {
                dt.Rows.Add(Utility.StripQuotes(Blueprint.ResourceName.ToString()), Utility.StripQuotes(Blueprint.LocalizedName.ToString()));
            }

            dt.DefaultView.Sort = "Name";
            return dt.DefaultView;
        }

        /// <summary>
        /// Item blueprints are added as in the creature view, then, when bGlobals is true, one row
        /// per entry of myGlobalItems. Those extra rows are added as given, without StripQuotes.
        /// myGlobalItems is not read when bGlobals is false.
        /// </summary>
        public static System.Data.DataView PopulateItemDataView(bool bGlobal, bool bModule, bool bCamp, bool bGlobals, List<GlobalPrints> myGlobalItems)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ResRef", typeof(string));
            dt.Columns.Add("Name", typeof(string));

            foreach (NWN2ItemBlueprint Blueprint in NWN2GlobalBlueprintManager.GetBlueprintsOfType(NWN2ObjectType.Item, bGlobal, bModule, bCamp))
            {
                dt.Rows.Add(Utility.StripQuotes(Blueprint.ResourceName.ToString()), Utility.StripQuotes(Blueprint.LocalizedName.ToString()));
            }

            if (bGlobals)
            {
                foreach (GlobalPrints Blueprint in myGlobalItems)
                {
                    dt.Rows.Add(Blueprint.ResRef, Blueprint.Name);
                }
            }

            dt.DefaultView.Sort = "Name";
            return dt.DefaultView;
        }

        /// <summary>
        /// Only the sj_sef_browser table is handled: for any other name the loop visits every row
        /// but adds nothing, and sList comes back unchanged. Rows are appended to the caller's list
        /// rather than a new one, so positions match row numbers only when sList starts empty.
        /// </summary>
        public static List<string> AddTo2DAComboBox(ComboBox combobox, string s2DAFile, List<string> sList)
        {
            // s2DAFile - Resource file to pull content from
            TwoDAFile twoDAFile = TwoDAManager.Instance.Get(s2DAFile);
            string sCell = "";
            int iCount = twoDAFile.RowCount;

            for (var i = 0; i < iCount; i++)
            {
                if (s2DAFile == "sj_sef_browser")
                {
                    sCell = twoDAFile["NAME"][i].ToString();
                    // A NAME cell is shown only if it is none of the padding or removal markers
                    // and does not start with "**", and its underscores become spaces. Rows
                    // "Fire_Burst", "****", "Ice" give combo items "Fire Burst" and "Ice" and list
                    // entries "Fire Burst", "EMPTY_1", "Ice", so the second combo item sits at
                    // list index 2, its row.
                    if (sCell != "" && sCell != "padding" && sCell.Substring(0, 2) != "**" && sCell != "REMOVED" && sCell != "DELETED" &&
                        sCell != "PADDING" && sCell != "RESERVED")
                    {
                        sCell = sCell.Replace("_", " ");
                        combobox.Items.Add(sCell);
                        sList.Add(sCell);
                    }
                    else
                    {
                        sList.Add("EMPTY_" + Convert.ToString(i));
                    }
                }
            }

            return sList;
        }
       

        /// <summary>
        /// Reads the sLabel column of each row and applies a filter and display transform chosen by
        /// s2DAFile. A table name not in the switch yields an empty list and no combo items. The
        /// list is created fresh on each call.
        /// </summary>
        public static List<string> Populate2DAComboBox(ComboBox combobox, string s2DAFile, string sLabel = "LABEL")
        {
            // s2DAFile - Resource file to pull content from
            TwoDAFile twoDAFile = TwoDAManager.Instance.Get(s2DAFile);
            string sCell = "";
            int iCount = twoDAFile.RowCount;
            List<string> sList = new List<string>();
            TextInfo ti;
            string sReturn;

            for (var i = 0; i < iCount; i++)
            {
                sCell = twoDAFile[sLabel][i].ToString();

                switch (s2DAFile)
                {
                    // Every "FEAT_" is dropped, underscores become spaces and the text is
                    // title-cased with the current thread culture, so "FEAT_POWER_ATTACK" becomes
                    // "Power Attack". Rows that are empty or start with "DEL" get a placeholder.
                    // The combo item goes through StripQuotes but the list entry does not.
                    case "feat":
                        sReturn = sCell;
                        if (sReturn != "")
                        {
                            if (sReturn.Substring(0, 3) != "DEL")
                            {
                                ti = Thread.CurrentThread.CurrentCulture.TextInfo;
                                sReturn = sReturn.Replace("FEAT_", "");
                                sReturn = sReturn.Replace("_", " ");
                                // The text is lowercased first because ToTitleCase leaves words
                                // that are entirely uppercase unchanged.
                                sReturn = ti.ToTitleCase(sReturn.ToLower());
                                combobox.Items.Add(Utility.StripQuotes(sReturn));
                                sList.Add(sReturn);
                            }
                            else
                            {
                                sList.Add("EMPTY_" + Convert.ToString(i));
                            }
                        }
                        else
                        {
                            sList.Add("EMPTY_" + Convert.ToString(i));
                        }
                        break;
                    // Empty rows here are skipped without a placeholder, so after the first empty
                    // row, list positions no longer match row numbers.
                    case "nwn2_animstan":
                        sReturn = sCell;
                        if (sReturn != "")
                        {
                            combobox.Items.Add(Utility.StripQuotes(sReturn));
                            sList.Add(sReturn);
                        }
                        break;
                    // Rows that are empty, start with "DEL" or start with "pad" in any case become
                    // placeholders. Other rows get the underscore and title-case transform used
                    // for feats, without removing "FEAT_".
                    case "spells":
                        if (sCell != "")
                        {
                            if (sCell.Substring(0, 3) != "DEL" && sCell.Substring(0, 3).ToLower() != "pad")
                            {
                                ti = Thread.CurrentThread.CurrentCulture.TextInfo;
                                sCell = sCell.Replace("_", " ");
                                sCell = ti.ToTitleCase(sCell.ToLower());
                                combobox.Items.Add(sCell);
                                sList.Add(sCell);
                            }
                            else
                            {
                                sList.Add("EMPTY_" + Convert.ToString(i));
                            }
                        }
                        else
                        {
                            sList.Add("EMPTY_" + Convert.ToString(i));
                        }
                        break;
                    case "visualeffects":
                        // Same filter as the sj_sef_browser table in AddTo2DAComboBox: underscores
                        // are replaced and no title case is applied.
                        if (sCell != "" && sCell != "padding" && sCell.Substring(0, 2) != "**" && sCell != "REMOVED" && sCell != "DELETED" &&
                            sCell != "PADDING" && sCell != "RESERVED")
                        {
                            sCell = sCell.Replace("_", " ");
                            combobox.Items.Add(sCell);
                            sList.Add(sCell);
                        }
                        else
                        {
                            sList.Add("EMPTY_" + Convert.ToString(i));
                        }
                        break;
                    // These four tables share one filter: empty cells, "padding", a "**" or "DEL"
                    // prefix and "INVALID_RACE" become placeholders. Kept text keeps its case.
                    case "skills":
                    case "racialtypes":
                    case "racialsubtypes":
                    case "classes":
                        if (sCell != "" && sCell != "padding" && sCell.Substring(0, 2) != "**" && sCell.Substring(0, 3) != "DEL" && sCell != "INVALID_RACE")
                        {
                            sCell = sCell.Replace("_", " ");
                            combobox.Items.Add(sCell);
                            sList.Add(sCell);
                        }
                        else
                        {
                            sList.Add("EMPTY_" + Convert.ToString(i));
                        }
                        break;
                    // An empty appearance cell is skipped without a placeholder, unlike "****" or
                    // a "pad" prefix, which get one. Kept rows are title-cased like spells.
                    // Positions in the list therefore match row numbers only up to the first empty
                    // cell.
                    case "appearance":
                        if (sCell != "")
                        {
                            if (sCell != "****")
                            {
                                if (sCell.Substring(0, 3) != "pad")
                                {
                                    ti = Thread.CurrentThread.CurrentCulture.TextInfo;
                                    sCell = sCell.Replace("_", " ");
                                    sCell = ti.ToTitleCase(sCell.ToLower());
                                    sList.Add(sCell);
                                    combobox.Items.Add(sCell);
                                }
                                else
                                {
                                    sList.Add("EMPTY_" + Convert.ToString(i));
                                }
                            }
                            else
                            {
                                sList.Add("EMPTY_" + Convert.ToString(i));
                            }
                        }
                        break;
                }
            }
 
            return sList;
        }

        /// <summary>
        /// This overload always reads both the LABEL and Constant columns for each row, so the
        /// table must have both. Feats are built from Constant with the same transform as the other
        /// overload; the skill, class and subtype tables are built from LABEL.
        /// </summary>
        public static List<string> Populate2DAComboBox(ComboBox combobox, string s2DAFile, int iExtras)
        {
            // s2DAFile - Resource file to pull content from
            TwoDAFile twoDAFile = TwoDAManager.Instance.Get(s2DAFile);
            string sCell = "";
            int iCount = twoDAFile.RowCount;
            List<string> sList = new List<string>();
            TextInfo ti;
            string sReturn;
            string sConstant;

            for (var i = 0; i < iCount; i++)
            {
                sCell = twoDAFile["LABEL"][i].ToString();
                sConstant = twoDAFile["Constant"][i].ToString();

                switch (s2DAFile)
                {
                    case "feat":
                        sReturn = sConstant;
                        if (sReturn != "")
                        {
                            if (sReturn.Substring(0, 3) != "DEL")
                            {
                                ti = Thread.CurrentThread.CurrentCulture.TextInfo;
                                sReturn = sReturn.Replace("FEAT_", "");
                                sReturn = sReturn.Replace("_", " ");
                                sReturn = ti.ToTitleCase(sReturn.ToLower());
                                sList.Add(sReturn);
                                combobox.Items.Add(sReturn);
                            }
                            else
                            {
                                sList.Add("EMPTY_" + Convert.ToString(i));
                            }
                        }
                        else
                        {
                            sList.Add("EMPTY_" + Convert.ToString(i));
                        }
                        break;
                    case "racialsubtypes":
                    case "classes":
                    case "skills":
                        if (sCell != "" && sCell != "padding" && sCell.Substring(0, 2) != "**" && sCell.Substring(0, 3) != "DEL" 
                            && sCell != "INVALID_RACE")
                        {
                            sCell = sCell.Replace("_", " ");
                            sList.Add(sCell);
                            // The combo text carries " (iExtras)" while the list keeps the bare
                            // label, so the two differ. With iExtras 2, "Use_Magic_Device" shows
                            // as "Use Magic Device (2)" but is stored as "Use Magic Device". Every
                            // item gets the same number.
                            combobox.Items.Add(sCell + " (" + iExtras.ToString() + ")");
                        }
                        else
                        {
                            sList.Add("EMPTY_" + Convert.ToString(i));
                        }
                        break;
                }
 
            }

            return sList;
        }

        /// <summary>
        /// Builds the same row-aligned list as the iExtras overload, but leaves out of the combo
        /// box each row whose number, as decimal text, is in sList. The returned list still holds
        /// those rows: with sList {"3"}, row 3's text stays at index 3 of the result while the
        /// combo box lacks it. Only the feat, racialsubtypes, classes and skills tables are
        /// handled.
        /// </summary>
        public static List<string> Populate2DAComboBoxExceptions(ComboBox combobox, string s2DAFile, string sSkillID, string sTable, string[] sList)
        {
            // s2DAFile - Resource file to pull content from
            TwoDAFile twoDAFile = TwoDAManager.Instance.Get(s2DAFile);
            string sCell = "";
            int iCount = twoDAFile.RowCount;
            List<string> sReturnList = new List<string>();
            TextInfo ti;
            string sReturn;
            string sConstant;

            for (var i = 0; i < iCount; i++)
            {
                sCell = twoDAFile["LABEL"][i].ToString();
                sConstant = twoDAFile["Constant"][i].ToString();

                switch (s2DAFile)
                {
                    case "feat":
                        sReturn = sConstant;
                        if (sReturn != "")
                        {
                            if (sReturn.Substring(0, 3) != "DEL")
                            {
                                ti = Thread.CurrentThread.CurrentCulture.TextInfo;
                                sReturn = sReturn.Replace("FEAT_", "");
                                sReturn = sReturn.Replace("_", " ");
                                sReturn = ti.ToTitleCase(sReturn.ToLower());
                                // Contains on the string array is an ordinal match of the row
                                // number's text, so "03" would not exclude row 3.
                                if (!sList.Contains(Convert.ToString(i)))
                                {
                                    combobox.Items.Add(sReturn);
                                }
                                sReturnList.Add(sReturn);
                            }
                            else
                            {
                                sReturnList.Add("EMPTY_" + Convert.ToString(i));
                            }
                        }
                        else
                        {
                            sReturnList.Add("EMPTY_" + Convert.ToString(i));
                        }
                        break;
                    case "racialsubtypes":
                    case "classes":
                    case "skills":
                        if (sCell != "" && sCell != "padding" && sCell.Substring(0, 2) != "**" && sCell.Substring(0, 3) != "DEL"
                            && sCell != "INVALID_RACE")
                        {
                            sCell = sCell.Replace("_", " ");
                            if (!sList.Contains(Convert.ToString(i)))
                            {
                                combobox.Items.Add(sCell);
                            }
                            sReturnList.Add(sCell);
                        }
                        else
                        {
                            sReturnList.Add("EMPTY_" + Convert.ToString(i));
                        }
                        break;
                }

            }

            return sReturnList;
        }

        /// <summary>
        /// Removes an item when its text equals another item's text, comparing by ToString. The
        /// first matching duplicate found is removed, and the scan goes on from the same position,
        /// which now holds the next item.
        /// </summary>
        public static void RemoveDupesComboBox(ComboBox comboBox)
        {

            // Each item is compared with every other item, so the work grows with the square of
            // the count. Because the item at i is the one removed, the last copy of a text
            // survives: A, B, A becomes B, A.
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                for (int j = 0; j < comboBox.Items.Count; j++)
                {
                    if (j != i && comboBox.Items[i].ToString() == comboBox.Items[j].ToString())
                    {
                        comboBox.Items.RemoveAt(i);
                        i--;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// myList and myValues are parallel lists. The first position where myList equals sSearch
        /// selects the value at the same position in myValues; with no match the result is "".
        /// </summary>
        public static string GetValueFromList(List<string> myList, List<string> myValues, string sSearch)
        {
            int iCounter = 0;

            foreach (string sList in myList)
            {
                if (sList == sSearch)
                {
                    return myValues[iCounter];
                }

                iCounter = iCounter + 1;
            }

            return "";
        }

        /// <summary>
        /// Returns the first position of sSearch in myList, or -1. For a list from a filler that
        /// writes a placeholder for each skipped row, that position is the 2DA row number.
        /// </summary>
        public static int Get2DARowFromArray(List<string> myList, string sSearch)
        {
            int iCounter = 0;

            foreach (string sList in myList)
            {
                if (sList == sSearch)
                {
                    return iCounter;
                }

                iCounter = iCounter + 1;
            }

            return -1;
        }

        /// <summary>
        /// Same search with the arguments swapped; the position is returned as text, with "-1" when
        /// absent.
        /// </summary>
        public static string Get2DARowFromArray(string sComboValue, List<string> sList)
        {
            int iCount = 0;

            foreach (string sListItem in sList)
            {
                if (sComboValue == sListItem)
                {
                    return Convert.ToString(iCount);
                }
                iCount = iCount + 1;
            }

            return "-1";
        }

        /// <summary>
        /// Reads one cell and applies the display transform the combo fillers use for that table,
        /// so the result can be compared with their list entries; a table not named in the switch
        /// returns the raw cell. A negative row returns "" without loading the table. No filtering
        /// is done, so a padding row comes back as its transformed text, not an "EMPTY_"
        /// placeholder, and feat text is not quote-stripped.
        /// </summary>
        public static string Get2DARow(string s2DAFile, string sLabel, int iRow)
        {
            // s2DAFile - Resource file to pull content from
            if (iRow >= 0)
            {
                TwoDAFile twoDAFile = TwoDAManager.Instance.Get(s2DAFile);
                string sCell = "";

                sCell = twoDAFile[sLabel][iRow].ToString();

                switch (s2DAFile)
                {
                    case "feat":
                        TextInfo ti = Thread.CurrentThread.CurrentCulture.TextInfo;
                        sCell = sCell.Replace("FEAT_", "");
                        sCell = sCell.Replace("_", " ");
                        sCell = ti.ToTitleCase(sCell.ToLower());
                        break;
                    case "spells":
                    case "appearance":
                        sCell = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(sCell.Replace("_", " ").ToLower());
                        break;
                    case "visualeffects":
                    case "sj_sef_browser":
                    case "racialtypes":
                    case "racialsubtypes":
                    case "classes":
                    case "skills":
                        sCell = sCell.Replace("_", " ");
                        break;
                }

                return sCell;
                
            }

            return "";
        }


        /// <summary>
        /// Compares raw cell text, before any display transform, and returns the first matching row
        /// as a string, or "-1".
        /// </summary>
        public static string Get2DARowIndex(string s2DAFile, string sLabel, string sValue)
        {
            // s2DAFile - Resource file to pull content from
            TwoDAFile twoDAFile = TwoDAManager.Instance.Get(s2DAFile);
            int iCount = twoDAFile.RowCount;

            for (int i = 0; i < iCount; i++)
            {
                if (twoDAFile[sLabel][i].ToString() == sValue)
                {
                    return Convert.ToString(i);
                }
            }

            return "-1";
        }

        /// <summary>
        /// Adds the names of all wav resources from three sound repositories held by Scripts, in
        /// the order shown. Items already in the box are kept, and a name found in more than one
        /// repository appears more than once.
        /// </summary>
        public static void PopulateSoundComboBox(ComboBox myCombo)
        {

            var resourceType = BWResourceTypes.GetResourceType("wav");

            foreach (var item in Scripts.NWN2SoundsRepository.FindResourcesByType(resourceType))
            {
                myCombo.Items.Add(item.ToString());
            }

            foreach (var item in Scripts.NWN2SoundsRepositoryX1.FindResourcesByType(resourceType))
            {
                myCombo.Items.Add(item.ToString());
            }

            foreach (var item in Scripts.NWN2SoundsRepositoryX2.FindResourcesByType(resourceType))
            {
                myCombo.Items.Add(item.ToString());
            }
        }

        /// <summary>
        /// Adds nss resource names from the open module's repository, then from the active
        /// campaign's repository when a campaign is open, then from Scripts.NWN2ScriptsRepository.
        /// The same name can appear more than once; RemoveDupesComboBox can drop the extra copies.
        /// </summary>
        public static void PopulateScriptComboBox(ComboBox myCombo, bool Globals, bool Module, bool Campaign)
        {
            var resourceType = BWResourceTypes.GetResourceType("nss");


            var rep = NWN2ToolsetMainForm.App.Module.Repository;
            foreach (var item in rep.FindResourcesByType(resourceType))
            {
                myCombo.Items.Add(item.ToString());
            }

            var camp = NWN2CampaignManager.Instance.ActiveCampaign;

            if (camp != null)
            {
                foreach (var item in camp.Repository.FindResourcesByType(resourceType))
                {
                    myCombo.Items.Add(item.ToString());
                }
            }

            foreach (var item in Scripts.NWN2ScriptsRepository.FindResourcesByType(resourceType))
            {
                myCombo.Items.Add(item.ToString());
            }
        }

        /// <summary>
        /// Reverse of GetValueFromList: finds sSearch among myValues and returns the entry at the
        /// same position in myList, or "".
        /// </summary>
        public static string GetListItemFromValue(List<string> myList, List<string> myValues, string sSearch)
        {
            int iCounter = 0;

            foreach (string sValues in myValues)
            {
                if (sValues == sSearch)
                {
                    return myList[iCounter];
                }

                iCounter = iCounter + 1;
            }

            return "";
        }

        /// <summary>
        /// Gives the same result as the string-returning Get2DARowFromArray overload.
        /// </summary>
        public static string Get2DARowFromList(string sComboValue, List<string> sList)
        {
            int iCount = 0;

            foreach (string sListItem in sList)
            {
                if (sComboValue == sListItem)
                {
                    return Convert.ToString(iCount);
                }
                iCount = iCount + 1;
            }

            return "-1";
        }
        /// <summary>
        /// Loads the table through TwoDAManager and returns its row count, the upper bound for row
        /// numbers passed to Get2DARow.
        /// </summary>
        public static int Get2DARowCount(string s2DAFile)
        {
            return TwoDAManager.Instance.Get(s2DAFile).RowCount;
        }
    }

}
