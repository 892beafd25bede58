/*
 * Loads two plain-text settings files of the open module, a master file and a spawn file, into
 * string properties that only the constructors set. Each constructor looks first in the module
 * repository's directory, then for a name suffixed with the module tag in the process's current
 * directory; when neither exists it reads nothing and every property stays null. Values are taken
 * by position, not by key: lines are read in a fixed order and everything up to the last '=' is
 * removed. A leading value that starts with a digit counts as a version line and shifts the rest
 * down by one, and trailing settings are read only when the file is long enough.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using OEIShared.IO;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data;
using OEIShared.Utils;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.UI;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.Data.Campaign;

namespace syvevia
{
    public class Common
    {
        public Common()
        {
        }
    }

    public class MasterConfig
    {
        /// <summary>
        /// Every setting is kept as the raw text from the file; nothing here converts it to a
        /// number or flag, so callers do that.
        /// </summary>
        private string _sversion;
        private string _dbserver;
        private string _database;
        private string _dbport;
        private string dbuser;
        private string _dbpass;
        /// <summary>
        /// The explicit null initializers match the default for the other fields, so any setting
        /// the file is too short to supply reads as null.
        /// </summary>
        private string _pctableprefix = null;
        private string _infoactive = null;
        private string _craftactive = null;
        private string _restactive = null;
        private string _miscactive = null;
        private string _questactive = null;
        private string _lootactive = null;
        private string _aiactive = null;
        private string _banteractive = null;
        private string _spawnactive = null;
        private string _teleportactive = null;
        private string _factionactive = null;
        private string _campaignlevel = null;
        private string _timeactive = null;
        private string _worldactive = null;
        private string _auctionsactive = null;
        private string _housingactive = null;
        private string _bankactive = null;
        private string _pre188 = null;

        public MasterConfig()
        {
            NWN2GameModule myModule = NWN2ToolsetMainForm.App.Module;

            string sPath = Path.Combine(myModule.Repository.DirectoryName, "leg_master.ini");
            
            // The fallback name has no directory, so File.Exists and StreamReader resolve it
            // against the current working directory, not the module folder.
            if (!File.Exists(sPath))
            {
                if (File.Exists("leg_master_" + ModuleInfo.GetModuleTag() + ".ini"))
                {
                    sPath = "leg_master_" + ModuleInfo.GetModuleTag() + ".ini";
                }
                else { sPath = ""; }
            }
            if (sPath != "")
            {
                
                TextReader text = new StreamReader(sPath);

                string line = text.ReadLine();

                // The pattern ".*=" is greedy, so text up to the last '=' is removed: "Port=3306"
                // gives "3306", "a=b=c" gives "c", and a line without '=' is kept whole.
                this.Version = Regex.Replace(line, ".*=", "");

                // A first value starting with a digit is taken as a version, and the server is on
                // the next line. Otherwise the first line already holds the server, and Version
                // then holds that same server text.
                if (Regex.Match(this.Version, "^[0-9]").Success)
                {
                    line = text.ReadLine();
                    this.Server = Regex.Replace(line, ".*=", "");
                }
                else
                {
                    this.Server = Version;
                }
                

                line = text.ReadLine();
                this.Port = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.Database = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.Uid = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.Password = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.PCTablePrefix = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.InfoActive = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.LootActive = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.CraftActive = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.AIActive = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.BanterActive = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.QuestActive = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.RestActive = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.MiscActive = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.SpawnActive = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.TeleportActive = Regex.Replace(line, ".*=", "");

                // Optional trailing settings are read only when the file has enough lines. Each
                // check counts the whole file again. Older files without these lines leave the
                // properties null. The campaign and time lines come one line later in a file with
                // a version line.
                int iVersionLine = Regex.Match(this.Version, "^[0-9]").Success ? 1 : 0;
                if (Utility.CountLinesInFile(sPath) > 16 + iVersionLine)
                {
                    line = text.ReadLine();
                    this.CampaignLevel = Regex.Replace(line, ".*=", "");
                }

                if (Utility.CountLinesInFile(sPath) > 17 + iVersionLine)
                {
                    line = text.ReadLine();
                    this.TimeActive = Regex.Replace(line, ".*=", "");
                }

                // These thresholds are fixed line counts that do not add the version line. More
                // than 20 lines reads four values in one go, more than 23 reads one more and more
                // than 24 another, each taken from the reader's current position.
                if (Utility.CountLinesInFile(sPath) > 20)
                {
                    line = text.ReadLine();
                    this.WorldActive = Regex.Replace(line, ".*=", "");

                    line = text.ReadLine();
                    this.AuctionsActive = Regex.Replace(line, ".*=", "");

                    line = text.ReadLine();
                    this.HousingActive = Regex.Replace(line, ".*=", "");

                    line = text.ReadLine();
                    this.FactionsActive = Regex.Replace(line, ".*=", "");
                }

                if (Utility.CountLinesInFile(sPath) > 23)
                {
                    line = text.ReadLine();
                    this.BankActive = Regex.Replace(line, ".*=", "");
                }

                if (Utility.CountLinesInFile(sPath) > 24)
                {
                    line = text.ReadLine();
                    this.Pre188 = Regex.Replace(line, ".*=", "");
                }

                

                text.Close();
            }
        }

        /// <summary>
        /// Every property has a private setter, so values come only from the constructor and stay
        /// fixed for the object's life.
        /// </summary>
        public string Version
        {
            get { return _sversion; }
            private set { this._sversion = value; }
        }
        public string Server
        {
            get { return _dbserver; }
            private set { this._dbserver = value; }
        }
        public string Database
        {
            get { return _database; }
            private set { this._database = value; }
        }
        public string Port
        {
            get { return _dbport; }
            private set { this._dbport = value; }
        }
        public string Uid
        {
            get { return dbuser; }
            private set { this.dbuser = value; }
        }
        public string Password
        {
            get { return _dbpass; }
            private set { this._dbpass = value; }
        }
        public string PCTablePrefix
        {
            get { return _pctableprefix; }
            private set { this._pctableprefix = value; }
        }
        public string InfoActive
        {
            get { return _infoactive; }
            private set { this._infoactive = value; }
        }
        public string CraftActive
        {
            get { return _craftactive; }
            private set { this._craftactive = value; }
        }
        public string RestActive
        {
            get { return _restactive; }
            private set { this._restactive = value; }
        }
        public string MiscActive
        {
            get { return _miscactive; }
            private set { this._miscactive = value; }
        }
        public string QuestActive
        {
            get { return _questactive; }
            private set { this._questactive = value; }
        }
        public string LootActive
        {
            get { return _lootactive; }
            private set { this._lootactive = value; }
        }
        public string AIActive
        {
            get { return _aiactive; }
            private set { this._aiactive = value; }
        }
        public string BanterActive
        {
            get { return _banteractive; }
            private set { this._banteractive = value; }
        }
        public string SpawnActive
        {
            get { return _spawnactive; }
            private set { this._spawnactive = value; }
        }
        public string TeleportActive
        {
            get { return _teleportactive; }
            private set { this._teleportactive = value; }
        }
        public string FactionsActive
        {
            get { return _factionactive; }
            private set { this._factionactive = value; }
        }
        public string CampaignLevel
        {
            get { return _campaignlevel; }
            private set { this._campaignlevel = value; }
        }
        public string TimeActive
        {
            get { return _timeactive; }
            private set { this._timeactive = value; }
        }
        public string WorldActive
        {
            get { return _worldactive; }
            private set { this._worldactive = value; }
        }
        public string AuctionsActive
        {
            get { return _auctionsactive; }
            private set { this._auctionsactive = value; }
        }
        public string HousingActive
        {
            get { return _housingactive; }
            private set { this._housingactive = value; }
        }
        public string BankActive
        {
            get { return _bankactive; }
            private set { this._bankactive = value; }
        }
        public string Pre188
        {
            get { return _pre188; }
            private set { this._pre188 = value; }
        }
        
    }

    public class SpawnConfig
    {
        private string _sversion;
        private string _toolusetime;
        private string _indoorprox;
        private string _outdoorprox;
        private string _freqcommon;
        private string _frequltracommon;
        private string _freqlegendary;
        private string _freqverycommon;
        private string _freqveryuncommon;
        private string _freqverylegendary;
        private string _frequltrauncommon;
        private string _frequltrarare;
        private string _frequltralegendary;
        private string _frequncommon;
        private string _freqrare;
        private string _freqveryrare;
        

        /// <summary>
        /// Uses the same path search, '=' stripping and version-line test as MasterConfig, for
        /// leg_spawn.ini. Without a version line the first line is FreqCommon, and Version holds
        /// the same text.
        /// </summary>
        public SpawnConfig()
        {
            NWN2GameModule myModule = NWN2ToolsetMainForm.App.Module;

            string sPath = Path.Combine(myModule.Repository.DirectoryName, "leg_spawn.ini");
            
            if (!File.Exists(sPath))
            {
                if (File.Exists("leg_spawn_" + ModuleInfo.GetModuleTag() + ".ini"))
                {
                    sPath = "leg_spawn_" + ModuleInfo.GetModuleTag() + ".ini";
                }
                else { sPath = ""; }
            }

            if (sPath != "")
            {
                TextReader text = new StreamReader(sPath);

                string line = text.ReadLine();
                this.Version = Regex.Replace(line, ".*=", "");

                if (Regex.Match(this.Version, "^[0-9]").Success)
                {
                    line = text.ReadLine();
                    this.FreqCommon = Regex.Replace(line, ".*=", "");
                }
                else
                {
                    this.FreqCommon = Version;
                }

                line = text.ReadLine();
                this.FreqUncommon = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.FreqRare = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.FreqVeryRare = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.FreqUltraCommon = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.FreqLegendary = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.FreqVeryCommon = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.FreqVeryUnCommon = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.FreqVeryLegendary = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.FreqUltraUnCommon = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.FreqUltraRare = Regex.Replace(line, ".*=", "");

                line = text.ReadLine();
                this.FreqUltraLegendary = Regex.Replace(line, ".*=", "");

                if (Convert.ToDouble(PluginInfo.GetPluginVersionMajMin()) >= 1.81)
                {
                    if (Utility.CountLinesInFile(sPath) > 13)
                    {
                        line = text.ReadLine();
                        this.IndoorProximity = Regex.Replace(line, ".*=", "");

                        line = text.ReadLine();
                        this.OutdoorProximity = Regex.Replace(line, ".*=", "");
                    }
                }

                if (Convert.ToDouble(PluginInfo.GetPluginVersionMajMin()) >= 1.86)
                {
                    if (Utility.CountLinesInFile(sPath) > 15)
                    {
                        line = text.ReadLine();
                        this.ToolUseTime = Regex.Replace(line, ".*=", "");
                    }
                }

                text.Close();

                
            } 
        }

        /// <summary>
        /// Every property has a private setter, so only the constructor fills these values.
        /// </summary>
        public string Version
        {
            get { return _sversion; }
            private set { this._sversion = value; }
        }
        public string ToolUseTime
        {
            get { return _toolusetime; }
            private set { this._toolusetime = value; }
        }
        public string IndoorProximity
        {
            get { return _indoorprox; }
            private set { this._indoorprox = value; }
        }
        public string OutdoorProximity
        {
            get { return _outdoorprox; }
            private set { this._outdoorprox = value; }
        }
        public string FreqCommon
        {
            get { return _freqcommon; }
            private set { this._freqcommon = value; }
        }
        public string FreqUltraCommon
        {
            get { return _frequltracommon; }
            private set { this._frequltracommon = value; }
        }
        public string FreqLegendary
        {
            get { return _freqlegendary; }
            private set { this._freqlegendary = value; }
        }
        public string FreqVeryCommon
        {
            get { return _freqverycommon; }
            private set { this._freqverycommon = value; }
        }
        public string FreqVeryUnCommon
        {
            get { return _freqveryuncommon; }
            private set { this._freqveryuncommon = value; }
        }
        public string FreqVeryLegendary
        {
            get { return _freqverylegendary; }
            private set { this._freqverylegendary = value; }
        }
        public string FreqUltraUnCommon
        {
            get { return _frequltrauncommon; }
            private set { this._frequltrauncommon = value; }
        }
        public string FreqUltraRare
        {
            get { return _frequltrarare; }
            private set { this._frequltrarare = value; }
        }
        public string FreqUltraLegendary
        {
            get { return _frequltralegendary; }
            private set { this._frequltralegendary = value; }
        }
        public string FreqUncommon
        {
            get { return _frequncommon; }
            private set { this._frequncommon = value; }
        }
        public string FreqRare
        {
            get { return _freqrare; }
            private set { this._freqrare = value; }
        }
        public string FreqVeryRare
        {
            get { return _freqveryrare; }
            private set { this._freqveryrare = value; }
        }

    }
}
