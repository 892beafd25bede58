// Stand-in for the toolset (the module editor that hosts the plug-in): its data model.
// A module is a folder of resource files with collections of blueprints and scripts kept in
// memory; variables are kept on each object. No GFF files are read or written.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OEIShared.IO;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;

namespace NWN2Toolset.NWN2.Data
{
    public enum NWN2ScriptVariableType { Int, Float, String }

    public class NWN2ScriptVariable
    {
        private int valueInt;
        private float valueFloat;
        private string valueString = "";

        public string Name { get; set; }
        public NWN2ScriptVariableType VariableType { get; private set; }
        public int ValueInt { get { return valueInt; } set { valueInt = value; VariableType = NWN2ScriptVariableType.Int; } }
        public float ValueFloat { get { return valueFloat; } set { valueFloat = value; VariableType = NWN2ScriptVariableType.Float; } }
        public string ValueString { get { return valueString; } set { valueString = value; VariableType = NWN2ScriptVariableType.String; } }
    }

    /// <summary>The script variables of one object.</summary>
    public class NWN2ScriptVarTable : OEIGenericCollectionWithEvents<NWN2ScriptVariable>
    {
        /// <summary>The variable of that name, or null.</summary>
        public NWN2ScriptVariable GetVariable(string name)
        {
            return this.FirstOrDefault(v => v.Name == name);
        }
    }

    public class NWN2ModuleInformation
    {
        public NWN2ScriptVarTable Variables { get; } = new NWN2ScriptVarTable();
        public List<HakPak> HakPaks { get; } = new List<HakPak>();
        public int HakPaksLoaded { get; private set; }

        /// <summary>Takes the hak pak list as it now stands.</summary>
        public void LoadHakPaks() { HakPaksLoaded = HakPaks.Count; }
    }

    /// <summary>A script resource as it stands in the module's script list.</summary>
    public class NWN2GameScript
    {
        public NWN2GameScript(IResourceEntry resource) { Resource = resource; }

        public IResourceEntry Resource { get; private set; }
        public string Name { get { return Resource.ResRef.Value; } }
        public bool Loaded { get; private set; }

        public void Demand() { Loaded = true; }

        public override bool Equals(object obj)
        {
            NWN2GameScript other = obj as NWN2GameScript;
            return other != null && string.Equals(other.Name, Name, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode() { return Name.ToLowerInvariant().GetHashCode(); }
        public override string ToString() { return Name; }
    }

    /// <summary>The scripts of a module or campaign, each name once.</summary>
    public class NWN2GameScriptDictionary : OEIGenericCollectionWithEvents<NWN2GameScript>
    {
        protected override void InsertItem(int index, NWN2GameScript item)
        {
            if (Contains(item))
                throw new ArgumentException("The script " + item.Name + " is already in the list.");
            base.InsertItem(index, item);
        }
    }

    public class NWN2GameArea
    {
        public string Name { get; set; }
        public NWN2ScriptVarTable Variables { get; } = new NWN2ScriptVarTable();
        public IResourceEntry OnClientEnterScript { get; set; }
        public IResourceEntry OnExitScript { get; set; }
        public List<INWN2Instance> Instances { get; } = new List<INWN2Instance>();
        public override string ToString() { return Name; }
    }

    /// <summary>An open module: a folder of resources and the collections the toolset keeps of it.</summary>
    public class NWN2GameModule
    {
        public NWN2GameModule(string name, string directory)
        {
            Name = name;
            Repository = new DirectoryResourceRepository(directory);
            TempDirectory = Path.Combine(Path.GetTempPath(), "nwn2module_" + name);
            Directory.CreateDirectory(TempDirectory);
        }

        public string Name { get; set; }
        public DirectoryResourceRepository Repository { get; private set; }
        public string TempDirectory { get; private set; }
        public NWN2ModuleInformation ModuleInfo { get; } = new NWN2ModuleInformation();
        public List<NWN2GameArea> Areas { get; } = new List<NWN2GameArea>();
        public NWN2BlueprintCollection Items { get; } = new NWN2BlueprintCollection();
        public NWN2BlueprintCollection Placeables { get; } = new NWN2BlueprintCollection();
        public NWN2BlueprintCollection Creatures { get; } = new NWN2BlueprintCollection();
        public NWN2BlueprintCollection Triggers { get; } = new NWN2BlueprintCollection();
        public NWN2BlueprintCollection StaticCameras { get; } = new NWN2BlueprintCollection();
        public NWN2GameScriptDictionary Scripts { get; } = new NWN2GameScriptDictionary();
    }
}

namespace NWN2Toolset.NWN2.Data.Campaign
{
    using NWN2Toolset.NWN2.Data;

    /// <summary>A campaign: a folder of resources shared by its modules, with its own lists.</summary>
    public class NWN2Campaign
    {
        public NWN2Campaign() { }
        public NWN2Campaign(string name, string directory)
        {
            Name = name;
            Repository = new DirectoryResourceRepository(directory);
        }

        public string Name { get; set; }
        public DirectoryResourceRepository Repository { get; private set; }
        public NWN2GameScriptDictionary Scripts { get; } = new NWN2GameScriptDictionary();
        public NWN2BlueprintCollection Items { get; } = new NWN2BlueprintCollection();
        public NWN2BlueprintCollection Placeables { get; } = new NWN2BlueprintCollection();
        public NWN2BlueprintCollection Creatures { get; } = new NWN2BlueprintCollection();
        public NWN2BlueprintCollection Triggers { get; } = new NWN2BlueprintCollection();
    }

    public class NWN2CampaignManager
    {
        private static readonly NWN2CampaignManager instance = new NWN2CampaignManager();
        public static NWN2CampaignManager Instance { get { return instance; } }

        /// <summary>The open campaign; null when none is open.</summary>
        public NWN2Campaign ActiveCampaign { get; set; }
    }
}

namespace NWN2Toolset.NWN2.Data.Templates
{
    public enum NWN2ObjectType { Creature, Item, Placeable, Trigger, Door, Waypoint, StaticCamera }

    public enum DoorTransitionType { None, Destination }

    public class NWN2ItemTemplateData
    {
        public enum ItemPropActivePref { IsSpecial, IsNotSpecial }
    }
}

namespace NWN2Toolset.NWN2.Data.Blueprints
{
    using NWN2Toolset.NWN2.Data;
    using NWN2Toolset.NWN2.Data.Campaign;

    public interface INWN2Blueprint
    {
        NWN2ObjectType ObjectType { get; }
        OEIResRef ResourceName { get; set; }
        string Tag { get; set; }
        OEIExoLocString LocalizedName { get; }
        NWN2ScriptVarTable Variables { get; }
    }

    public abstract class NWN2Blueprint : INWN2Blueprint
    {
        public abstract NWN2ObjectType ObjectType { get; }
        public OEIResRef ResourceName { get; set; } = new OEIResRef();
        public string Tag { get; set; } = "";
        public OEIExoLocString LocalizedName { get; } = new OEIExoLocString();
        public string Classification { get; set; } = "";
        public NWN2ScriptVarTable Variables { get; } = new NWN2ScriptVarTable();
        public override string ToString() { return ResourceName.Value; }
    }

    public class NWN2ItemPropertyInfo
    {
        public TwoDAReference PropertyName { get; set; }
        public TwoDAReference Subtype { get; set; }
        public TwoDAReference CostValue { get; set; }
    }

    public class NWN2ItemBlueprint : NWN2Blueprint
    {
        public override NWN2ObjectType ObjectType { get { return NWN2ObjectType.Item; } }
        public List<NWN2ItemPropertyInfo> Properties { get; } = new List<NWN2ItemPropertyInfo>();
        public NWN2ItemTemplateData.ItemPropActivePref ItemPropActivePreference { get; set; }
        public int Charges { get; set; }
    }

    public class NWN2PlaceableBlueprint : NWN2Blueprint
    {
        public override NWN2ObjectType ObjectType { get { return NWN2ObjectType.Placeable; } }
    }

    public class NWN2TriggerBlueprint : NWN2Blueprint
    {
        public override NWN2ObjectType ObjectType { get { return NWN2ObjectType.Trigger; } }
    }

    public class NWN2CreatureBlueprint : NWN2Blueprint
    {
        public override NWN2ObjectType ObjectType { get { return NWN2ObjectType.Creature; } }
        public TwoDAReference WalkRate { get; set; }
        public IResourceEntry OnBlocked { get; set; }
        public IResourceEntry OnConversation { get; set; }
        public IResourceEntry OnDamaged { get; set; }
        public IResourceEntry OnDeath { get; set; }
        public IResourceEntry OnEndCombatRound { get; set; }
        public IResourceEntry OnHeartbeat { get; set; }
        public IResourceEntry OnInventoryDisturbed { get; set; }
        public IResourceEntry OnPerception { get; set; }
        public IResourceEntry OnPhysicalAttacked { get; set; }
        public IResourceEntry OnRested { get; set; }
        public IResourceEntry OnSpawnIn { get; set; }
        public IResourceEntry OnSpellCastAt { get; set; }
        public IResourceEntry OnUserDefined { get; set; }
    }

    public class NWN2BlueprintCollection : OEIGenericCollectionWithEvents<INWN2Blueprint>
    {
    }

    /// <summary>Finds blueprints among the global ones (the toolset's own), the module's and the campaign's.</summary>
    public static class NWN2GlobalBlueprintManager
    {
        /// <summary>The toolset's own blueprints, filled by the host.</summary>
        public static NWN2BlueprintCollection GlobalBlueprints { get; } = new NWN2BlueprintCollection();

        public static List<INWN2Blueprint> GetBlueprintsOfType(NWN2ObjectType type, bool global = true, bool module = true, bool campaign = true)
        {
            List<INWN2Blueprint> found = new List<INWN2Blueprint>();
            if (global)
                found.AddRange(GlobalBlueprints);
            NWN2GameModule open = NWN2ToolsetMainForm.App == null ? null : NWN2ToolsetMainForm.App.Module;
            if (module && open != null)
                found.AddRange(open.Items.Concat(open.Placeables).Concat(open.Creatures).Concat(open.Triggers).Concat(open.StaticCameras));
            NWN2Campaign active = NWN2CampaignManager.Instance.ActiveCampaign;
            if (campaign && active != null)
                found.AddRange(active.Items.Concat(active.Placeables).Concat(active.Creatures).Concat(active.Triggers));
            return found.Where(b => b.ObjectType == type).ToList();
        }

        public static INWN2Blueprint FindBlueprint(NWN2ObjectType type, OEIResRef resRef, bool global = true, bool module = true, bool campaign = true)
        {
            return GetBlueprintsOfType(type, global, module, campaign)
                .FirstOrDefault(b => string.Equals(b.ResourceName.Value, resRef.Value, StringComparison.OrdinalIgnoreCase));
        }
    }
}

namespace NWN2Toolset.NWN2.Data.Instances
{
    using NWN2Toolset.NWN2.Data;

    public interface INWN2Instance
    {
        string Tag { get; set; }
        NWN2ScriptVarTable Variables { get; }
    }

    public abstract class NWN2Instance : INWN2Instance
    {
        public string Tag { get; set; } = "";
        public NWN2ScriptVarTable Variables { get; } = new NWN2ScriptVarTable();
        public override string ToString() { return GetType().Name.Replace("NWN2", "").Replace("Instance", "") + " " + Tag; }
    }

    public class NWN2PlaceableInstance : NWN2Instance
    {
        public IResourceEntry OnUsed { get; set; }
        public bool Plot { get; set; }
        public bool Static { get; set; } = true;
        public bool HasInventory { get; set; }
        public bool Usable { get; set; }
    }

    public class NWN2DoorInstance : NWN2Instance
    {
        public IResourceEntry OnClick { get; set; }
        public DoorTransitionType LinkedToType { get; set; }
    }

    public class NWN2TriggerInstance : NWN2Instance
    {
        public IResourceEntry OnEnter { get; set; }
    }

    public class NWN2WaypointInstance : NWN2Instance
    {
    }
}
