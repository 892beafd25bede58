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

        /// <summary>Two variables are equal when name, type and value are.</summary>
        public override bool Equals(object obj)
        {
            NWN2ScriptVariable other = obj as NWN2ScriptVariable;
            return other != null && other.Name == Name && other.VariableType == VariableType && other.ValueInt == ValueInt &&
                other.ValueFloat == ValueFloat && other.ValueString == ValueString;
        }

        public override int GetHashCode() { return (Name ?? "").GetHashCode(); }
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

        /// <summary>
        /// Only sets Loaded in this stub; the toolset's Demand reads the script's contents from its
        /// resource.
        /// </summary>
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
            TempDirectory = Path.Combine(Path.GetTempPath(), "nwn2module_" + name + "_" + Guid.NewGuid().ToString("N").Substring(0, 8));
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

    public enum CreatureBumpState { NoBump, Small, Large }

    public class NWN2ItemTemplateData
    {
        public enum ItemPropActivePref { IsSpecial, IsNotSpecial }
    }
}

namespace NWN2Toolset.NWN2.Data.Blueprints
{
    using NWN2Toolset.NWN2.Data;
    using NWN2Toolset.NWN2.Data.Campaign;

    public enum NWN2BlueprintLocationType { Global, Module, Campaign }

    public interface INWN2Template
    {
    }

    public interface INWN2Blueprint : INWN2Template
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
        public OEIResRef TemplateResRef { get; set; } = new OEIResRef();
        public NWN2BlueprintLocationType BlueprintLocation { get; set; }
        public string Tag { get; set; } = "";
        public virtual OEIExoLocString LocalizedName { get; set; } = new OEIExoLocString();
        public string Classification { get; set; } = "";
        public NWN2ScriptVarTable Variables { get; private set; } = new NWN2ScriptVarTable();
        /// <summary>The file the blueprint is saved to.</summary>
        public DirectoryResourceEntry Resource { get; set; }

        /// <summary>The resref, or the template resref while the blueprint has none yet.</summary>
        public override string ToString() { return ResourceName.Value != "" ? ResourceName.Value : TemplateResRef.Value; }

        /// <summary>Takes a copy of every property and variable of a blueprint of the same kind.</summary>
        public void CopyFromTemplate(INWN2Template template)
        {
            foreach (System.Reflection.PropertyInfo property in GetType().GetProperties().Where(p => p.CanWrite && p.Name != "Resource"))
                property.SetValue(this, Copy(property.GetValue(template)));
            Variables = (NWN2ScriptVarTable)Copy(((NWN2Blueprint)template).Variables);
        }

        /// <summary>A copy that shares nothing changeable with the value; text, numbers and script entries are shared.</summary>
        private static object Copy(object value)
        {
            if (value == null || value is string || value.GetType().IsValueType || value is IResourceEntry)
                return value;
            if (value is Array)
                return ((Array)value).Clone();
            System.Collections.IList list = value as System.Collections.IList;
            if (list != null)
            {
                System.Collections.IList copiedList = (System.Collections.IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copiedList.Add(Copy(item));
                return copiedList;
            }
            const System.Reflection.BindingFlags fields = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            object copy = typeof(object).GetMethod("MemberwiseClone", fields).Invoke(value, null);
            foreach (System.Reflection.FieldInfo field in value.GetType().GetFields(fields))
                field.SetValue(copy, Copy(field.GetValue(value)));
            return copy;
        }

        /// <summary>Writes the blueprint to its resource file: one "name: value" line a property, then its variables.</summary>
        public void OEISerialize()
        {
            // This stub writes readable name: value text lines, whereas the toolset saves a
            // blueprint as a GFF file of its resource type.
            List<string> lines = GetType().GetProperties().Where(p => p.Name != "Variables" && p.Name != "Resource")
                .Select(p => p.Name + ": " + Text(p.GetValue(this))).ToList();
            lines.AddRange(Variables.Select(v => "var " + v.Name + " = " + (v.VariableType == NWN2ScriptVariableType.Int ? v.ValueInt.ToString() : v.ValueString)));
            File.WriteAllLines(Path.Combine(Resource.Repository.DirectoryName, Resource.FileName), lines);
        }

        private static string Text(object value)
        {
            TwoDAReference row = value as TwoDAReference;
            if (value is System.Collections.ICollection)
                return ((System.Collections.ICollection)value).Count + " entries";
            return row != null ? row.TwoDAName + " row " + row.Row : Convert.ToString(value);
        }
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
        public List<NWN2ItemPropertyInfo> Properties { get; private set; } = new List<NWN2ItemPropertyInfo>();
        public NWN2ItemTemplateData.ItemPropActivePref ItemPropActivePreference { get; set; }
        public int Charges { get; set; }
        public TwoDAReference BaseItem { get; set; }
        public TwoDAReference Icon { get; set; }
        public OEIExoLocString LocalizedDescription { get; set; } = new OEIExoLocString();
        public bool Plot { get; set; }
        public bool Droppable { get; set; } = true;
    }

    public class NWN2PlaceableBlueprint : NWN2Blueprint
    {
        public override NWN2ObjectType ObjectType { get { return NWN2ObjectType.Placeable; } }
        public TwoDAReference Appearance { get; set; }
        public OEITintSet Tint { get; set; }
        public IResourceEntry OnUsed { get; set; }
        public IResourceEntry Conversation { get; set; }
        public bool Plot { get; set; }
        public bool Static { get; set; } = true;
        public bool Usable { get; set; }
        public bool HasInventory { get; set; }
        public bool Interruptable { get; set; }
        public bool IsWalkable { get; set; }
        public bool TrapActive { get; set; }
        public bool TrapDetectable { get; set; }
        public bool TrapDisarmable { get; set; }
        public bool TrapOneShot { get; set; }
        public bool TrapRecoverable { get; set; }
        public uint Faction { get; set; }
        public short InventorySize { get; set; }
        public short HitPoints { get; set; }
        public short CurrentHP { get; set; }
        public byte OpenLockDC { get; set; }
        public byte DisarmDC { get; set; }
        public byte Hardness { get; set; }
        public byte FortitudeSave { get; set; }
    }

    public class NWN2TriggerBlueprint : NWN2Blueprint
    {
        public override NWN2ObjectType ObjectType { get { return NWN2ObjectType.Trigger; } }
        public IResourceEntry OnEnter { get; set; }
    }

    public class NWN2ClassInfo
    {
        public TwoDAReference Class { get; set; }
        public int Level { get; set; }
    }

    /// <summary>The classes of a creature; Remove takes a position.</summary>
    public class NWN2ClassInfoCollection : System.Collections.ObjectModel.Collection<NWN2ClassInfo>
    {
        public void Remove(int index) { RemoveAt(index); }
    }

    public class NWN2CreatureBlueprint : NWN2Blueprint
    {
        public override NWN2ObjectType ObjectType { get { return NWN2ObjectType.Creature; } }

        /// <summary>A new creature has one class, the first of the classes table, at level 1.</summary>
        public NWN2CreatureBlueprint()
        {
            Classes.Add(new NWN2ClassInfo { Class = new TwoDAReference("classes", "label", true, 0), Level = 1 });
        }

        public OEIExoLocString FirstName { get; set; } = new OEIExoLocString();
        public OEIExoLocString LastName { get; set; } = new OEIExoLocString();

        /// <summary>A creature's name is its first and last name; setting it changes nothing.</summary>
        public override OEIExoLocString LocalizedName
        {
            get
            {
                OEIExoLocString name = new OEIExoLocString();
                name.SetString((FirstName + " " + LastName).Trim(), BWLanguages.CurrentLanguage, BWLanguages.Gender.Male);
                return name;
            }
            set { }
        }
        public NWN2ClassInfoCollection Classes { get; private set; } = new NWN2ClassInfoCollection();
        public CreatureBumpState BumpState { get; set; }
        public OEITintSet Tint { get; set; }
        public TwoDAReference AppearanceType { get; set; }
        public TwoDAReference SoundSetFile { get; set; }
        public TwoDAReference WalkRate { get; set; }
        public IResourceEntry Conversation { get; set; }
        public bool Plot { get; set; }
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

    public class NWN2StaticCameraBlueprint : NWN2Blueprint
    {
        public override NWN2ObjectType ObjectType { get { return NWN2ObjectType.StaticCamera; } }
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
