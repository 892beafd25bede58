/*
 * Loads per-system settings from INI files for the module open in the NWN2 toolset, one class per
 * system, with all the work done in each constructor. Each constructor first looks for
 * leg_<name>.ini in the module's repository directory, then for leg_<name>_<module tag>.ini
 * relative to the working directory, and gives up quietly if neither exists. The file is read
 * strictly by position, one setting per line, and each value is whatever follows the last '=' on
 * its line, kept as a raw string. Setters are private, so values are fixed once constructed, and
 * any setting whose line is never read stays null.
 */
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Views;
using System;

using System.Windows.Forms;
using System.IO;
using MySql.Data.MySqlClient;
using System.Text.RegularExpressions;

using NWN2Toolset;
using System.Reflection;

namespace syvevia
{
    /// <summary>
    /// Quest settings read by position: five or six leading lines (six when a version line comes
    /// first), four more when the file has more than 7 lines, and two more when it has more than
    /// 10.
    /// </summary>
    public class QuestConfig
    {
        #region Private Fields

        /// <summary>
        /// Backing fields for the properties below; each stays null unless the constructor reads
        /// its line.
        /// </summary>
        private string _sversion;
        private string _sdbprefix;
        private string _maxquests;
        private string _deedshouts;
        private string _questicons;
        private string _journaloverride;
        private string _questidonblueprints;
        private string _organizeblueprints;
        private string _organizeblueprintsexisting;
        private string _questidonblueprintsexisting;
        private string _questitemsnodrop;
        private string _questidstart;

        #endregion

        /// <summary>
        /// Resolves the INI path, then fills the properties in file order; when no file is found
        /// nothing is read and every property stays null.
        /// </summary>
        public QuestConfig()
        {
            // The module currently loaded in the toolset decides both the repository directory and
            // the tag used in the fallback file name.
            NWN2GameModule module = NWN2ToolsetMainForm.App.Module;
            // The repository copy is checked first and wins when both files exist.
            string toolsetsettings = Path.Combine(module.Repository.DirectoryName, "leg_quest.ini");
            if (!File.Exists(toolsetsettings))
            {
                // The fallback name has no directory part, so it resolves against the process's
                // current working directory.
                if (File.Exists("leg_quest_" + ModuleInfo.GetModuleTag() + ".ini"))
                {
                    toolsetsettings = "leg_quest_" + ModuleInfo.GetModuleTag() + ".ini";
                }
                else
                {
                    // An empty path marks "no file found" for the test below.
                    toolsetsettings = "";
                }
            }
            // Everything that reads the file sits inside this branch, so a missing file leaves the
            // object with null settings and no exception.
            if (toolsetsettings != "")
            {
                //Read Quest INI
                TextReader _quest_ini = new StreamReader(toolsetsettings);
                string sVer = _quest_ini.ReadLine();
                // The greedy pattern '.*=' removes everything up to the last '=' on the line, so
                // "MaxQuests=50" gives "50", "a=b=c" gives "c", and a line with no '=' is kept
                // whole.
                Version = Regex.Replace(sVer, ".*=", "");

                // A value starting with a digit is taken as a version number, and the prefix comes
                // from the next line; otherwise the file has no version line and its first value
                // is the prefix itself, so Version and QuestDBPrefix end up equal.
                if (Regex.Match(Version, "^[0-9]").Success)
                {
                    sVer = _quest_ini.ReadLine();
                    QuestDBPrefix = Regex.Replace(sVer, ".*=", "");
                }
                else
                {
                    QuestDBPrefix = Version;
                }

                // sVer still holds whichever line supplied the prefix in either branch, so this
                // yields the same value as the branch above.
                QuestDBPrefix = Regex.Replace(sVer, ".*=", "");
                // From here on each ReadLine is unconditional, so the file must hold these four
                // lines; past the end ReadLine returns null, which Regex.Replace rejects with an
                // ArgumentNullException.
                sVer = _quest_ini.ReadLine();
                MaxQuests = Regex.Replace(sVer, ".*=", "");
                sVer = _quest_ini.ReadLine();
                DeedShouts = Regex.Replace(sVer, ".*=", "");
                sVer = _quest_ini.ReadLine();
                QuestIcons = Regex.Replace(sVer, ".*=", "");
                sVer = _quest_ini.ReadLine();
                JournalOverride = Regex.Replace(sVer, ".*=", "");
                // The thresholds are absolute line counts that ignore the version line; for
                // example a versioned 12-line file reads 6 lines above, 4 here (10), then 2 in the
                // next block (12).
                if (Utility.CountLinesInFile(toolsetsettings) > 7)
                {
                    sVer = _quest_ini.ReadLine();
                    QuestIDOnBluePrints = Regex.Replace(sVer, ".*=", "");
                    sVer = _quest_ini.ReadLine();
                    OrganizeBlueprints = Regex.Replace(sVer, ".*=", "");
                    sVer = _quest_ini.ReadLine();
                    OrganizeExistingBlueprints = Regex.Replace(sVer, ".*=", "");
                    sVer = _quest_ini.ReadLine();
                    QuestIDOnExistingBluePrints = Regex.Replace(sVer, ".*=", "");
                }
                // Taken only for files of 11 or more lines, and always after the previous block
                // has also run.
                if (Utility.CountLinesInFile(toolsetsettings) > 10)
                {
                    sVer = _quest_ini.ReadLine();
                    QuestItemsNoDrop = Regex.Replace(sVer, ".*=", "");
                    sVer = _quest_ini.ReadLine();
                    QuestIDStart = Regex.Replace(sVer, ".*=", "");
                }
                // The reader is closed here, after the last positional read.
                _quest_ini.Close();
            }
        }

        #region Public Properties

        /// <summary>
        /// Each property returns the raw text after '='; nothing is parsed or range-checked here,
        /// so callers convert values such as counts or flags themselves.
        /// </summary>
        public string Version
        {
            get { return this._sversion; }
            private set { this._sversion = value; }
        }

        /// <summary>
        /// Equals Version when the file starts without a version line.
        /// </summary>
        public string QuestDBPrefix
        {
            get { return this._sdbprefix; }
            private set { this._sdbprefix = value; }
        }

        /// <summary>
        /// Held as text, for example "50", not as a number.
        /// </summary>
        public string MaxQuests
        {
            get { return this._maxquests; }
            private set { this._maxquests = value; }
        }

        public string DeedShouts
        {
            get { return this._deedshouts; }
            private set { this._deedshouts = value; }
        }

        public string QuestIcons
        {
            get { return this._questicons; }
            private set { this._questicons = value; }
        }

        public string JournalOverride
        {
            get { return this._journaloverride; }
            private set { this._journaloverride = value; }
        }

        /// <summary>
        /// Null when the file has 7 lines or fewer.
        /// </summary>
        public string QuestIDOnBluePrints
        {
            get { return this._questidonblueprints; }
            private set { this._questidonblueprints = value; }
        }

        /// <summary>
        /// Set in the same block as QuestIDOnBluePrints, so the two are either both read or both
        /// null.
        /// </summary>
        public string OrganizeBlueprints
        {
            get { return this._organizeblueprints; }
            private set { this._organizeblueprints = value; }
        }

        public string OrganizeExistingBlueprints
        {
            get { return this._organizeblueprintsexisting; }
            private set { this._organizeblueprintsexisting = value; }
        }

        public string QuestIDOnExistingBluePrints
        {
            get { return this._questidonblueprintsexisting; }
            private set { this._questidonblueprintsexisting = value; }
        }

        /// <summary>
        /// Null unless the file has more than 10 lines.
        /// </summary>
        public string QuestItemsNoDrop
        {
            get { return this._questitemsnodrop; }
            private set { this._questitemsnodrop = value; }
        }

        /// <summary>
        /// Read from the last line the quest settings use; any lines beyond it are ignored.
        /// </summary>
        public string QuestIDStart
        {
            get { return this._questidstart; }
            private set { this._questidstart = value; }
        }

        #endregion
    }

    #region--Banter

    //Banter INI
    public class BanterConfig
    {
        #region Private Fields

        /// <summary>
        /// Each stays null until the constructor reads its line.
        /// </summary>
        private string _sversion;
        private string _bantermessage;
        private string _delaytime;
        private string _sdbprefix;

        #endregion

        /// <summary>
        /// Reads four lines from a versioned file (version, message, delay, prefix), or three from
        /// one without a version line; in that case the first value fills both Version and
        /// BanterMessage.
        /// </summary>
        public BanterConfig()
        {
            NWN2GameModule module = NWN2ToolsetMainForm.App.Module;
            // Same lookup order as the quest settings: repository directory first, then the
            // module-tag file in the working directory.
            string toolsetsettings = Path.Combine(module.Repository.DirectoryName, "leg_banter.ini");
            if (!File.Exists(toolsetsettings))
            {
                if (File.Exists("leg_banter_" + ModuleInfo.GetModuleTag() + ".ini"))
                {
                    toolsetsettings = "leg_banter_" + ModuleInfo.GetModuleTag() + ".ini";
                }
                else
                {
                    toolsetsettings = "";
                }
            }
            if (toolsetsettings != "")
            {
                TextReader _banter_ini = new StreamReader(toolsetsettings);
                string sVer = _banter_ini.ReadLine();
                Version = Regex.Replace(sVer, ".*=", "");
                
                // Same digit test as the quest settings, but here a first value that is not a
                // version is the banter message, not a prefix.
                if (Regex.Match(Version, "^[0-9]").Success)
                {
                    sVer = _banter_ini.ReadLine();
                    BanterMessage = Regex.Replace(sVer, ".*=", "");
                }
                else
                {
                    BanterMessage = Version;
                }

                // Both remaining reads are unconditional, so a file that stops after the message
                // makes ReadLine return null and Regex.Replace throw.
                sVer = _banter_ini.ReadLine();
                DelayTime = Regex.Replace(sVer, ".*=", "");
                sVer = _banter_ini.ReadLine();
                BanterDBPrefix = Regex.Replace(sVer, ".*=", "");
                _banter_ini.Close();
            }
        }

        #region Public Properties

        public string Version
        {
            get { return this._sversion; }
            private set { this._sversion = value; }
        }

        public string BanterMessage
        {
            get { return this._bantermessage; }
            private set { this._bantermessage = value; }
        }

        public string DelayTime
        {
            get { return this._delaytime; }
            private set { this._delaytime = value; }
        }
        /// <summary>
        /// The prefix is the last line of the banter file, unlike most other files here, where it
        /// comes right after the version.
        /// </summary>
        public string BanterDBPrefix
        {
            get { return this._sdbprefix; }
            private set { this._sdbprefix = value; }
        }

        #endregion
    }

    #endregion

    #region--Teleport

    //Tele INI
    public class TeleportConfig
    {
        #region Private Fields

        /// <summary>
        /// Version and prefix always come from the first two lines; the last three fields are set
        /// only when the file is long enough.
        /// </summary>
        private string _sversion;
        private string _sdbprefix;

        private string _entrywp;
        private string _savecamps;
        private string _servertoserver;
        private string _resetmins;
        private string _skywingsservervault;

        #endregion

        /// <summary>
        /// Unlike the quest settings, there is no digit test: the first line is always Version and
        /// the second always TeleDBPrefix.
        /// </summary>
        public TeleportConfig()
        {
            NWN2GameModule module = NWN2ToolsetMainForm.App.Module;
            // Looks for leg_tele.ini in the repository, then leg_tele_<tag>.ini in the working
            // directory.
            string toolsetsettings = Path.Combine(module.Repository.DirectoryName, "leg_tele.ini");
            if (!File.Exists(toolsetsettings))
            {
                if (File.Exists("leg_tele_" + ModuleInfo.GetModuleTag() + ".ini"))
                {
                    toolsetsettings = "leg_tele_" + ModuleInfo.GetModuleTag() + ".ini";
                }
                else
                {
                    toolsetsettings = "";
                }
            }
            if (toolsetsettings != "")
            {
                //Read Teleport INI
                TextReader _tele_ini = new StreamReader(toolsetsettings);
                // The first four lines are read unconditionally, so the file needs at least four.
                string sVer = _tele_ini.ReadLine();
                Version = Regex.Replace(sVer, ".*=", "");
                sVer = _tele_ini.ReadLine();
                TeleDBPrefix = Regex.Replace(sVer, ".*=", "");
                sVer = _tele_ini.ReadLine();
                EntryWP = Regex.Replace(sVer, ".*=", "");
                sVer = _tele_ini.ReadLine();
                SaveCamps = Regex.Replace(sVer, ".*=", "");
                // Each optional setting has its own threshold, one above the last, so a 6-line
                // file sets ServerToServer and BindResetMins but leaves SkywingsServerVault null.
                if (Utility.CountLinesInFile(toolsetsettings) > 4)
                {
                    sVer = _tele_ini.ReadLine();
                    ServerToServer = Regex.Replace(sVer, ".*=", "");
                }
                if (Utility.CountLinesInFile(toolsetsettings) > 5)
                {
                    sVer = _tele_ini.ReadLine();
                    BindResetMins = Regex.Replace(sVer, ".*=", "");
                }
                // A 7-line file is the longest fully used; any further lines are ignored.
                if (Utility.CountLinesInFile(toolsetsettings) > 6)
                {
                    sVer = _tele_ini.ReadLine();
                    SkywingsServerVault = Regex.Replace(sVer, ".*=", "");
                }
                _tele_ini.Close();
            }
        }

        #region Public Properties

        public string Version
        {
            get { return this._sversion; }
            private set { this._sversion = value; }
        }

        public string TeleDBPrefix
        {
            get { return this._sdbprefix; }
            private set { this._sdbprefix = value; }
        }

        public string EntryWP
        {
            get { return this._entrywp; }
            private set { this._entrywp = value; }
        }

        public string SaveCamps
        {
            get { return this._savecamps; }
            private set { this._savecamps = value; }
        }

        public string ServerToServer
        {
            get { return this._servertoserver; }
            private set { this._servertoserver = value; }
        }

        /// <summary>
        /// Backed by _resetmins and read from the sixth line.
        /// </summary>
        public string BindResetMins
        {
            get { return this._resetmins; }
            private set { this._resetmins = value; }
        }

        public string SkywingsServerVault
        {
            get { return this._skywingsservervault; }
            private set { this._skywingsservervault = value; }
        }

        #endregion
    }
    #endregion

    #region--AI
    //AI INI
    public class AIConfig
    {
        #region Private Fields

        /// <summary>
        /// Both stay null when no AI file is found.
        /// </summary>
        private string _sversion;
        private string _noplot;

        #endregion


        /// <summary>
        /// Reads exactly two lines, version then NoPlot, with no digit test, so the first line
        /// always counts as the version.
        /// </summary>
        public AIConfig()
        {
            NWN2GameModule module = NWN2ToolsetMainForm.App.Module;
            string toolsetsettings = Path.Combine(module.Repository.DirectoryName, "leg_ai.ini");
            if (!File.Exists(toolsetsettings))
            {
                if (File.Exists("leg_ai_" + ModuleInfo.GetModuleTag() + ".ini"))
                {
                    toolsetsettings = "leg_ai_" + ModuleInfo.GetModuleTag() + ".ini";
                }
                else
                {
                    toolsetsettings = "";
                }
            }
            if (toolsetsettings != "")
            {
                // Read AI CONFIG
                StreamReader _ai_ini = new StreamReader(toolsetsettings);
                string sVer = _ai_ini.ReadLine();
                Version = Regex.Replace(sVer, ".*=", "");
                // A file with a single line reaches the end here, and the null from ReadLine makes
                // Regex.Replace throw.
                sVer = _ai_ini.ReadLine();
                NoPlot = Regex.Replace(sVer, ".*=", "");
                _ai_ini.Close();
            }
        }

        #region Public Properties

        public string Version
        {
            get { return this._sversion; }
            private set { this._sversion = value; }
        }

        public string NoPlot
        {
            get { return this._noplot; }
            private set { this._noplot = value; }
        }

        #endregion
    }
    #endregion

    #region--Loot

    //Loot INI
    public class LootConfig
    {

        #region Private Fields

        /// <summary>
        /// Each stays null until its line is read; all five are read together once a file is found.
        /// </summary>
        private string _sversion;
        private string _sdbprefix;
        private string _nomodtreasure;
        private string _itemlevels;
        private string _lootondeath;

        #endregion

        /// <summary>
        /// Applies the digit test to decide whether a prefix line follows, then reads three values
        /// in the file order ItemLevels, NoModTreasure, LootOnDeath, which differs from the field
        /// order.
        /// </summary>
        public LootConfig()
        {
            NWN2GameModule module = NWN2ToolsetMainForm.App.Module;
            string toolsetsettings = Path.Combine(module.Repository.DirectoryName, "leg_loot.ini");
            if (!File.Exists(toolsetsettings))
            {
                if (File.Exists("leg_loot_" + ModuleInfo.GetModuleTag() + ".ini"))
                {
                    toolsetsettings = "leg_loot_" + ModuleInfo.GetModuleTag() + ".ini";
                }
                else
                {
                    toolsetsettings = "";
                }
            }
            if (toolsetsettings != "")
            {
                // Read Loot CONFIG
                TextReader _loot_ini = new StreamReader(toolsetsettings);
                string sVer = _loot_ini.ReadLine();
                Version = Regex.Replace(sVer, ".*=", "");

                // A versioned file needs five lines and one without a version line needs four; all
                // reads after this test are unconditional.
                if (Regex.Match(Version, "^[0-9]").Success)
                {
                    sVer = _loot_ini.ReadLine();
                    LootDBPrefix = Regex.Replace(sVer, ".*=", "");
                }
                else
                {
                    LootDBPrefix = Version;
                }
                // The file order puts ItemLevels before NoModTreasure; swapping these reads would
                // swap the two values.
                sVer = _loot_ini.ReadLine();
                ItemLevels = Regex.Replace(sVer, ".*=", "");
                sVer = _loot_ini.ReadLine();
                NoModTreasure = Regex.Replace(sVer, ".*=", "");
                sVer = _loot_ini.ReadLine();
                LootOnDeath = Regex.Replace(sVer, ".*=", "");
                _loot_ini.Close();
            }
        }

        #region Public Properties

        public string Version
        {
            get { return this._sversion; }
            private set { this._sversion = value; }
        }

        public string LootDBPrefix
        {
            get { return this._sdbprefix; }
            private set { this._sdbprefix = value; }
        }

        public string NoModTreasure
        {
            get { return this._nomodtreasure; }
            private set { this._nomodtreasure = value; }
        }

        public string ItemLevels
        {
            get { return this._itemlevels; }
            private set { this._itemlevels = value; }
        }

        public string LootOnDeath
        {
            get { return this._lootondeath; }
            private set { this._lootondeath = value; }
        }

        #endregion
    }
    #endregion

    #region--Quest Info

    //Quest Update INI
    public class InfoConfig
    {
        #region Private Fields

        /// <summary>
        /// Each stays null when no info file is found.
        /// </summary>
        private string _sdbprefix;
        private string _sversion;
        private string _criercount;

        #endregion

        /// <summary>
        /// Reads version and prefix (or just the prefix, copied into Version) and then the crier
        /// count, so it uses three lines or two.
        /// </summary>
        public InfoConfig()
        {
            NWN2GameModule module = NWN2ToolsetMainForm.App.Module;
            string toolsetsettings = Path.Combine(module.Repository.DirectoryName, "leg_info.ini");
            if (!File.Exists(toolsetsettings))
            {
                if (File.Exists("leg_info_" + ModuleInfo.GetModuleTag() + ".ini"))
                {
                    toolsetsettings = "leg_info_" + ModuleInfo.GetModuleTag() + ".ini";
                }
                else
                {
                    toolsetsettings = "";
                }
            }
            if (toolsetsettings != "")
            {
                //Read Quest Info INI
                TextReader _info_ini = new StreamReader(toolsetsettings); ;
                string sVer = _info_ini.ReadLine();
                Version = Regex.Replace(sVer, ".*=", "");
                // Same digit test as the quest settings, deciding whether the next line is the
                // prefix.
                if (Regex.Match(Version, "^[0-9]").Success)
                {
                    sVer = _info_ini.ReadLine();
                    InfoDBPrefix = Regex.Replace(sVer, ".*=", "");
                }
                else
                {
                    InfoDBPrefix = Version;
                }
                // Always read last; it must be the next line after the prefix.
                sVer = _info_ini.ReadLine();
                CrierCount = Regex.Replace(sVer, ".*=", "");
                _info_ini.Close();
            }
        }

        #region Public Properties

        public string InfoDBPrefix
        {
            get { return this._sdbprefix; }
            private set { this._sdbprefix = value; }
        }

        public string Version
        {
            get { return this._sversion; }
            private set { this._sversion = value; }
        }

        /// <summary>
        /// Raw text, such as "3"; callers must parse it.
        /// </summary>
        public string CrierCount
        {
            get { return this._criercount; }
            private set { this._criercount = value; }
        }

        #endregion
    }

    #endregion

    #region--Crafting Config

    //Crafting INI
    public class CraftConfig
    {
        #region Private Fields

        /// <summary>
        /// Thirteen of these are always read once a file is found; _exceplimit, _campaignblue and
        /// _reorg depend on the file's length.
        /// </summary>
        private string _sversion;
        private string _sdbprefix;
        private string _minlearnchance;
        private string _maxlearnchance;
        private string _faillearnchance;
        private string _skillcountperpc;
        private string _skillstartpoints;
        private string _checkallclasses;
        private string _destroycorpse;
        private string _skillharvestcount;
        private string _trainingbooks;
        private string _maxskilllevels;
        private string _maxsuccess;
        private string _exceplimit;
        private string _campaignblue;
        private string _reorg;

        #endregion

        /// <summary>
        /// Reads the version and prefix pair, eleven fixed values, then up to three optional ones
        /// gated by line counts.
        /// </summary>
        public CraftConfig()
        {
            NWN2GameModule module = NWN2ToolsetMainForm.App.Module;
            string toolsetsettings = Path.Combine(module.Repository.DirectoryName, "leg_craft.ini");
            if (!File.Exists(toolsetsettings))
            {
                if (File.Exists("leg_craft_" + ModuleInfo.GetModuleTag() + ".ini"))
                {
                    toolsetsettings = "leg_craft_" + ModuleInfo.GetModuleTag() + ".ini";
                }
                else
                {
                    toolsetsettings = "";
                }
            }
            if (toolsetsettings != "")
            {
                //Read Craft INI 1
                TextReader _craft_ini = new StreamReader(toolsetsettings);
                string sVer = _craft_ini.ReadLine();
                Version = Regex.Replace(sVer, ".*=", "");
                // A leading digit means a version line is present and shifts every later line down
                // by one.
                if (Regex.Match(Version, "^[0-9]").Success)
                {
                    sVer = _craft_ini.ReadLine();
                    CraftDBPrefix = Regex.Replace(sVer, ".*=", "");
                }
                else
                {
                    CraftDBPrefix = Version;
                }
                // The read order (CheckAllClasses before SkillCountPerPC, TrainingBooks before
                // DestroyCorpse) follows the file layout, not the field declarations, and must not
                // be reordered.
                sVer = _craft_ini.ReadLine();
                MinLearnChance = Regex.Replace(sVer, ".*=", "");
                sVer = _craft_ini.ReadLine();
                MaxLearnChance = Regex.Replace(sVer, ".*=", "");
                sVer = _craft_ini.ReadLine();
                FailLearnChance = Regex.Replace(sVer, ".*=", "");
                sVer = _craft_ini.ReadLine();
                CheckAllClasses = Regex.Replace(sVer, ".*=", "");
                sVer = _craft_ini.ReadLine();
                SkillCountPerPC = Regex.Replace(sVer, ".*=", "");
                sVer = _craft_ini.ReadLine();
                SkillStartPoints = Regex.Replace(sVer, ".*=", "");
                sVer = _craft_ini.ReadLine();
                TrainingBooks = Regex.Replace(sVer, ".*=", "");
                sVer = _craft_ini.ReadLine();
                DestroyCorpse = Regex.Replace(sVer, ".*=", "");
                sVer = _craft_ini.ReadLine();
                SkillHarvestCount = Regex.Replace(sVer, ".*=", "");
                sVer = _craft_ini.ReadLine();
                MaxSkillLevels = Regex.Replace(sVer, ".*=", "");
                sVer = _craft_ini.ReadLine();
                MaxSuccess = Regex.Replace(sVer, ".*=", "");
                // With more than 12 lines, or 13 with a version line, one extra value is read
                // after MaxSuccess.
                if (Utility.CountLinesInFile(toolsetsettings) > (Regex.Match(Version, "^[0-9]").Success ? 13 : 12))
                {
                    sVer = _craft_ini.ReadLine();
                    ExcepLimit = Regex.Replace(sVer, ".*=", "");
                }
                // This threshold stays at 14 whether or not a version line is present; a versioned
                // 16-line file reads 13 lines, ExcepLimit as the 14th, then these two as the 15th
                // and 16th.
                if (Utility.CountLinesInFile(toolsetsettings) > 14)
                {
                    sVer = _craft_ini.ReadLine();
                    CampaignBlue = Regex.Replace(sVer, ".*=", "");
                    sVer = _craft_ini.ReadLine();
                    ReOrg = Regex.Replace(sVer, ".*=", "");
                }
                // Closed only once every conditional read above has finished.
                _craft_ini.Close();
            }
        }

        #region Public Properties

        public string Version
        {
            get { return this._sversion; }
            private set { this._sversion = value; }
        }

        /// <summary>
        /// Equals Version when the file has no version line.
        /// </summary>
        public string CraftDBPrefix
        {
            get { return this._sdbprefix; }
            private set { this._sdbprefix = value; }
        }

        public string MinLearnChance
        {
            get { return this._minlearnchance; }
            private set { this._minlearnchance = value; }
        }

        public string MaxLearnChance
        {
            get { return this._maxlearnchance; }
            private set { this._maxlearnchance = value; }
        }

        public string FailLearnChance
        {
            get { return this._faillearnchance; }
            private set { this._faillearnchance = value; }
        }

        public string SkillCountPerPC
        {
            get { return this._skillcountperpc; }
            private set { this._skillcountperpc = value; }
        }

        public string SkillStartPoints
        {
            get { return this._skillstartpoints; }
            private set { this._skillstartpoints = value; }
        }

        public string CheckAllClasses
        {
            get { return this._checkallclasses; }
            private set { this._checkallclasses = value; }
        }

        public string DestroyCorpse
        {
            get { return this._destroycorpse; }
            private set { this._destroycorpse = value; }
        }

        public string SkillHarvestCount
        {
            get { return this._skillharvestcount; }
            private set { this._skillharvestcount = value; }
        }

        public string TrainingBooks
        {
            get { return this._trainingbooks; }
            private set { this._trainingbooks = value; }
        }

        public string MaxSkillLevels
        {
            get { return this._maxskilllevels; }
            private set { this._maxskilllevels = value; }
        }

        public string MaxSuccess
        {
            get { return this._maxsuccess; }
            private set { this._maxsuccess = value; }
        }

        /// <summary>
        /// Null unless the file passes the version-dependent count test above.
        /// </summary>
        public string ExcepLimit
        {
            get { return this._exceplimit; }
            private set { this._exceplimit = value; }
        }
        /// <summary>
        /// CampaignBlue and ReOrg are read in one block, so they are either both set or both null.
        /// </summary>
        public string CampaignBlue
        {
            get { return this._campaignblue; }
            private set { this._campaignblue = value; }
        }

        /// <summary>
        /// Read from the last line the crafting settings use.
        /// </summary>
        public string ReOrg
        {
            get { return this._reorg; }
            private set { this._reorg = value; }
        }

        #endregion
    }

    #endregion

}
