/*
 * Looks up toolset blueprints either by scanning every item blueprint for a matching tag or
 * display name, or by asking NWN2GlobalBlueprintManager.FindBlueprint for a resref of a given
 * object type. The scans compare the text after Utility.StripQuotes and return the first hit. The
 * resref lookups pass their three bool flags straight through as the scopes to search, all enabled
 * by default. A miss yields null, except in the name-to-resref lookup, which yields an empty
 * string.
 */
using OEIShared.Utils;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data;

namespace syvevia
{
    public class BlueprintSearch
    {
        //Finds an ItemBlueprint when given the tag
        public static NWN2ItemBlueprint FindItemBlueprintByTag(string sTag)
        {
            // Linear scan over all item blueprints; the first blueprint whose stripped tag equals
            // sTag exactly wins, so later blueprints sharing that tag are never returned.
            foreach (NWN2ItemBlueprint blueprint in NWN2GlobalBlueprintManager.GetBlueprintsOfType(NWN2ObjectType.Item))
            {
                // The == operator on strings is ordinal and case-sensitive, so a tag differing
                // only in case does not match.
                if (Utility.StripQuotes(blueprint.Tag.ToString()) == sTag)
                {
                    return blueprint;
                }
            }
            return null;
        }
        //Finds an ItemBlueprint when given the resref
        public static NWN2ItemBlueprint FindItemBlueprintByResRef(string sResRef, bool bGlobal = true, bool bModule = true, bool bCamp = true)
        {
            // sResRef is wrapped in an OEIResRef, and bGlobal, bModule and bCamp are forwarded
            // unchanged to select the scopes to search.
            INWN2Blueprint blueprint = NWN2GlobalBlueprintManager.FindBlueprint(NWN2ObjectType.Item, new OEIResRef(sResRef), bGlobal, bModule, bCamp);
            if (blueprint != null)
            {
                return (NWN2ItemBlueprint)blueprint;
            }
            else
            {
                return null;
            }
        }
        //Finds an PlaceableBlueprint when given the resref, 
        //Default is to search everywhere
        public static NWN2PlaceableBlueprint FindPlaceableBlueprintByResRef(string sResRef, bool bGlobal = true, bool bModule = true, bool bCamp = true)
        {
            // Same lookup as the item version, but restricted to placeable blueprints.
            INWN2Blueprint blueprint = NWN2GlobalBlueprintManager.FindBlueprint(NWN2ObjectType.Placeable, new OEIResRef(sResRef), bGlobal, bModule, bCamp);
            if (blueprint != null)
            {
                return (NWN2PlaceableBlueprint)blueprint;
            }
            else
            {
                return null;
            }
        }
        //finds a trigger BP based upon the resref.
        //Default is to search everywhere
        public static NWN2TriggerBlueprint FindTriggerBlueprintByResRef(string sResRef, bool bGlobal = true, bool bModule = true, bool bCamp = true)
        {
            // Same lookup, restricted to trigger blueprints.
            INWN2Blueprint blueprint = NWN2GlobalBlueprintManager.FindBlueprint(NWN2ObjectType.Trigger, new OEIResRef(sResRef), bGlobal, bModule, bCamp);
            if (blueprint != null)
            {
                return (NWN2TriggerBlueprint)blueprint;
            }
            else
            {
                return null;
            }
        }
        //Finds a creature BP based upon the resref. 
        //Searches everywhere by default
        public static NWN2CreatureBlueprint FindCreatureBlueprintByResRef(string sResRef, bool bGlobal = true, bool bModule = true, bool bCamp = true)
        {
            // Same lookup, restricted to creature blueprints.
            INWN2Blueprint blueprint = NWN2GlobalBlueprintManager.FindBlueprint(NWN2ObjectType.Creature, new OEIResRef(sResRef), bGlobal, bModule, bCamp);
            if (blueprint != null)
            {
                return (NWN2CreatureBlueprint)blueprint;
            }
            else
            {
                return null;
            }
        }

        //Finds an item resref based upon the an item name
        public static string FindItemResRefByName(string sName)
        {
            // Matches on the stripped ToString of LocalizedName, so the result depends on the text
            // that ToString produces for the localized name.
            foreach (NWN2ItemBlueprint blueprint in NWN2GlobalBlueprintManager.GetBlueprintsOfType(NWN2ObjectType.Item))
            {
                if (Utility.StripQuotes(blueprint.LocalizedName.ToString()) == sName)
                {
                    return blueprint.ResourceName.ToString();
                }
            }
            // A miss returns an empty string rather than null, so callers should test for "".
            return "";
        }
        //Finds an item blueprint based upon the an item name
        public static NWN2ItemBlueprint FindItemBlueprintByName(string sName)
        {
            // Same first-match-by-name scan as FindItemResRefByName, but returns the blueprint
            // itself.
            foreach (NWN2ItemBlueprint blueprint in NWN2GlobalBlueprintManager.GetBlueprintsOfType(NWN2ObjectType.Item))
            {
                if (Utility.StripQuotes(blueprint.LocalizedName.ToString()) == sName)
                {
                    return blueprint;
                }
            }
            return null;
        }
    }
}
