/*
 * Keeps quest data as numbered local variables on toolset creature, item, placeable and trigger
 * blueprints, and reads quest records from a MySQL database. A blueprint holds a count in
 * LEG_QUEST_TotalQuests and, for each slot N from 1 to that count, a LEG_QUEST_QuestID_N plus
 * other LEG_QUEST settings ending in _N. To remove a quest, the code finds its slot by matching
 * QuestID_N, then deletes each setting or copies it to a transfer blueprint first. It deletes
 * QuestID_N last while lowering the count, and can then shift the higher slots down to close the
 * gap. The SQL helpers open a new connection per call and show an error dialog on a MySqlException
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.Blueprints;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using OEIShared.Utils;

namespace syvevia
{
    /// <summary>
    /// Every member is static and the class has no fields. All state lives in the blueprint
    /// variable collections or in the database. Call order matters only inside the removal and
    /// renumbering sequences, where each later step relies on what the earlier step left behind.
    /// </summary>
    public class Quests
    {
        #region Get Position Functions
        /// <summary>
        /// Returns the slot number that holds sQuestID on a creature blueprint, and adds a new slot
        /// when the quest is not listed yet. Slots are scanned from 1 upward and the first match
        /// wins, so a quest ID stored in two slots always resolves to the lower one. Unlike the
        /// placeable, item and trigger versions, this one can write to the blueprint.
        /// </summary>
        public static int GetCreatureQuestPosition(NWN2CreatureBlueprint myBluePrint, string sQuestID)
        {
            int i = 0;
            // Check if we can add a quest to this BluePrint:
            string myNum = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_TotalQuests", "Integer", "NPC");
            // An empty count value means the blueprint has no quest slots yet. Slot 1 is reported,
            // but neither the count nor LEG_QUEST_QuestID_1 is written on this path, so nothing on
            // the blueprint records the quest after this return.
            if (myNum == "")
            {
                return 1;
            }

            // Convert.ToInt32 throws a FormatException if the stored count is not numeric text.
            // The parsed value is used as the upper bound of the slot scan, so slots above the
            // count are never examined.
            int iQuests = Convert.ToInt32(myNum);
            // When no slot matches, the loop runs to its end and leaves i at count + 1. That one
            // value both marks the quest as absent and names the next free slot.
            for (i = 1; i <= iQuests; i++)
            {
                string myQuestID = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_QuestID_" + i.ToString(), "String", "NPC");
                if (myQuestID == sQuestID)
                {
                    break;
                }
            }
            
            // Example: count 3 with IDs A, B and C, and sQuestID D. The loop ends with i = 4, so
            // TotalQuests becomes 4, QuestID_4 is set to D and 4 is returned. For sQuestID B the
            // loop breaks at i = 2 and nothing is written.
            if (i > iQuests)
            {
                BlueprintVars.UpdateBluePrintVariable(myBluePrint, "LEG_QUEST_TotalQuests", "Integer", (iQuests + 1).ToString(), "NPC");
                BlueprintVars.UpdateBluePrintVariable(myBluePrint, "LEG_QUEST_QuestID_" + (iQuests + 1).ToString(), "String", sQuestID, "NPC");
            }

            // Outside the early return of 1, the index returned here always names a slot whose
            // LEG_QUEST_QuestID equals sQuestID, whether it was found or just registered.
            return i;
        }

        /// <summary>
        /// Runs the same slot scan as the creature version, but against placeable variables and
        /// without writing. An unknown quest ID yields count + 1 without registering that slot, so
        /// nothing records it unless the caller writes the count and the QuestID.
        /// </summary>
        public static int GetPlaceableQuestPosition(NWN2PlaceableBlueprint myBluePrint, string sQuestID)
        {
            int i = 0;

            string myNum = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_TotalQuests", "Integer", "Placeable");
            if (myNum == "")
            {
                return 1;
            }

            int iQuests = Convert.ToInt32(myNum);

            for (i = 1; i <= iQuests; i++)
            {
                string myQuestID = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_QuestID_" + i.ToString(), "String", "Placeable");
                if (myQuestID == sQuestID)
                {
                    break;
                }
            }

            // i is either the matching slot or count + 1 when the scan found nothing. With count 2
            // and no match, this returns 3.
            return i;
        }

        /// <summary>
        /// Read-only slot lookup for item blueprints, with the same rules as the placeable version:
        /// 1 when the count is empty, the first matching slot otherwise, and count + 1 for an
        /// unknown quest.
        /// </summary>
        public static int GetItemQuestPosition(NWN2ItemBlueprint myBluePrint, string sQuestID)
        {
            int i = 0;

            string myNum = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_TotalQuests", "Integer", "Item");
            if (myNum == "")
            {
                return 1;
            }

            int iQuests = Convert.ToInt32(myNum);

            for (i = 1; i <= iQuests; i++)
            {
                string myQuestID = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_QuestID_" + i.ToString(), "String", "Item");
                if (myQuestID == sQuestID)
                {
                    break;
                }
            }

            return i;
        }

        /// <summary>
        /// Read-only slot lookup for trigger blueprints: 1 for an empty count, the lowest slot
        /// whose QuestID equals sQuestID, or count + 1 when none does. It registers nothing.
        /// </summary>
        public static int GetTriggerQuestPosition(NWN2TriggerBlueprint myBluePrint, string sQuestID)
        {
            int i = 0;

            string myNum = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_TotalQuests", "Integer", "Trigger");
            if (myNum == "")
            {
                return 1;
            }

            int iQuests = Convert.ToInt32(myNum);

            for (i = 1; i <= iQuests; i++)
            {
                string myQuestID = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_QuestID_" + i.ToString(), "String", "Trigger");
                if (myQuestID == sQuestID)
                {
                    break;
                }
            }

            return i;
        }
        #endregion

        #region Remove Variable Functions
        /// <summary>
        /// Removes one quest from the blueprint with resref sResRef. With bFull set, it first
        /// clears the extra per-quest settings for that blueprint type. Each extra value found is
        /// copied to the blueprint named by sTransferTarget when that name is non-empty. The method
        /// then always runs the core removal overload, which deletes the quest's slot, lowers the
        /// count and renumbers when bRenumber is set.
        /// </summary>
        public static void RemoveBluePrintQuestVars(string sResRef, BluePrintType myType, string sQuestID, bool bFull, string sTransferTarget, bool bRenumber)
        {
            // The extras must run before the core overload. The slot-addressed extras locate their
            // slot through LEG_QUEST_QuestID_N, which the core overload deletes. In the reverse
            // order their scan would miss and they would act on the name one past the last slot.
            if (bFull == true)
            {
                switch (myType)
                {
                    case BluePrintType.Creature:
                        // The blueprint is looked up by resref here and again inside the core
                        // overload. Both passes act on whatever object BlueprintSearch returns for
                        // that resref.
                        NWN2CreatureBlueprint myCreature = BlueprintSearch.FindCreatureBlueprintByResRef(sResRef, true, true, true);

                        // An empty mode selects the slot path in RemoveCreatureQuestVariable: the
                        // variable sVarName_N for this quest's slot N is copied to the transfer
                        // target when one is named, then deleted. bDropQuestCount stays false so
                        // the count is not touched by any of these calls.
                        RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_IsObjective", false, sTransferTarget, "", "Integer");
                        RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_ObjectiveFor", false, sTransferTarget, "", "Integer");
                        RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_OtherObjectivesDone", false, sTransferTarget, "", "Integer");
                        RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_CompleteOldObjectives", false, sTransferTarget, "", "Integer");
                        RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_SE_MyFlag", false, sTransferTarget, "", "Integer");
                        RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_SE_PartyOBJ_", false, sTransferTarget, "", "Integer");
                        RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_SE_MyEvent", false, sTransferTarget, "", "String");
                        RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_Action", false, sTransferTarget, "", "String");
                        RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_Item", false, sTransferTarget, "", "String");
                        RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_AltMessage", false, sTransferTarget, "", "String");
                        RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_DeedQty", false, sTransferTarget, "", "Integer");

                        // Modes NAI and NAS address the variable by its bare name with no suffix,
                        // as an integer and a string respectively. The trailing type argument only
                        // matters on the slot path, so for these calls it does not change what is
                        // copied.
                        RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_SE_Events", false, sTransferTarget, "NAI", "Integer");
                        RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_Escort", false, sTransferTarget, "NAI", "Integer");
                        RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_EscortLastWP", false, sTransferTarget, "NAI", "Integer");
                        RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_AI_WalkRoute", false, sTransferTarget, "NAS", "String");
                        RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_EscortFinishMsg", false, sTransferTarget, "NAS", "String");
                        // POSTI and POSTS append the quest ID itself rather than a slot number, so
                        // for quest 12 they act on LEG_QUEST_Escort_1_12 or LEG_QUEST_Spawn_1_12.
                        // Renumbering only moves names from its fixed slot lists, so these names
                        // keep their suffix when slots shift.
                        RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_Escort_1", false, sTransferTarget, "POSTI", "Integer");
                        RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_Spawn_1", false, sTransferTarget, "POSTS", "String");
                        RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_Spawn_2", false, sTransferTarget, "POSTS", "String");
                        RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_Spawn_3", false, sTransferTarget, "POSTS", "String");

                        break;
                    case BluePrintType.Item:
                        // Items have fewer extras. Only NAI is used besides the slot path, and the
                        // item remover has no POSTI, POSTS or NAS branch of its own.
                        NWN2ItemBlueprint myItem = BlueprintSearch.FindItemBlueprintByResRef(sResRef, true, true, true);

                        RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_IsObjective", false, sTransferTarget, "", "Integer");
                        RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_ObjectiveFor", false, sTransferTarget, "", "Integer");
                        RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_SE_MyFlag", false, sTransferTarget, "", "Integer");
                        RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_SE_PartyOBJ_", false, sTransferTarget, "", "Integer");
                        RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_AltMessage", false, sTransferTarget, "", "String");

                        // A bare-name integer. It is copied to the transfer item before deletion
                        // when sTransferTarget is non-empty.
                        RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_DestroyMe", false, sTransferTarget, "NAI", "Integer");
                        break;
                    case BluePrintType.Placeable:
                        // The placeable and trigger removers take no mode argument. The last
                        // argument here is the value type used when copying to the transfer
                        // target, and each call takes the slot path unless sQuestID is ALL.
                        NWN2PlaceableBlueprint myPlaceable = BlueprintSearch.FindPlaceableBlueprintByResRef(sResRef, true, true, true);

                        RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_IsObjective", false, sTransferTarget, "Integer");
                        RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_ObjectiveFor", false, sTransferTarget, "Integer");
                        RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_OtherObjectivesDone", false, sTransferTarget, "Integer");
                        RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_CompleteOldObjectives", false, sTransferTarget, "Integer");
                        RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_Action", false, sTransferTarget, "String");
                        RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_Item", false, sTransferTarget, "String");
                        RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_SE_MyFlag", false, sTransferTarget, "Integer");
                        RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_SE_PartyOBJ_", false, sTransferTarget, "Integer");
                        RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_AltMessage", false, sTransferTarget, "String");
                        break;
                    case BluePrintType.Trigger:
                        // Trigger extras follow the placeable pattern: they use slot-addressed
                        // names only, and the type argument decides whether ValueInt or
                        // ValueString is copied.
                        NWN2TriggerBlueprint myTrigger = BlueprintSearch.FindTriggerBlueprintByResRef(sResRef, true, true, true);
                        
                        RemoveTriggerQuestVariable(myTrigger, sQuestID, "LEG_QUEST_IsObjective", false, sTransferTarget, "Integer");
                        RemoveTriggerQuestVariable(myTrigger, sQuestID, "LEG_QUEST_Action", false, sTransferTarget, "String");
                        RemoveTriggerQuestVariable(myTrigger, sQuestID, "LEG_QUEST_SE_MyFlag", false, sTransferTarget, "Integer");
                        RemoveTriggerQuestVariable(myTrigger, sQuestID, "LEG_QUEST_SE_PartyOBJ_", false, sTransferTarget, "Integer");
                        RemoveTriggerQuestVariable(myTrigger, sQuestID, "LEG_QUEST_ObjectiveFor", false, sTransferTarget, "Integer");
                        break;
                    default:
                        break;
                }

            }
                // Runs whether or not bFull is set, and after the extras. The slot's QuestID is
                // therefore still present while the extras look it up.
                RemoveBluePrintQuestVars(sResRef, myType, sQuestID, bRenumber);
        }
        
        /// <summary>
        /// Core removal for one quest. It deletes the slot-numbered settings of sQuestID from the
        /// blueprint with resref sResRef, ending with LEG_QUEST_QuestID_N while lowering
        /// LEG_QUEST_TotalQuests. When bRenumber is set it then closes the gap. Nothing is copied
        /// to another blueprint here, and an unrecognised BluePrintType does nothing.
        /// </summary>
        public static void RemoveBluePrintQuestVars(string sResRef, BluePrintType myType, string sQuestID, bool bRenumber)
        {
            switch (myType)
            {
                case BluePrintType.Creature:
                    NWN2CreatureBlueprint myCreature = BlueprintSearch.FindCreatureBlueprintByResRef(sResRef, true, true, true);

                    // Transfer and mode are both empty. Each call finds the quest's slot N by
                    // scanning LEG_QUEST_QuestID_1 up to the count, then deletes sVarName_N if
                    // present. The default Integer type has no effect because no copy happens.
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_PCNeeds", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_MinQty", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_MaxQty", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_Chance", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_NPCAdvance", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_ObjectiveAdvance", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_ItemToolEffect", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_ItemToolTarget", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_ItemToolTag", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_NPCID", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_NextNPC", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_Requirement", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_QuestStarted", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_Starter", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_Finisher", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_LevelReq", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_ClassReq", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_RaceReq", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_AlignReq", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_FeatReq", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_ItemReq", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_Reluctant", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_Repeats", false,"","");
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_RepeatMins", false,"","");
                    // This call must stay last. It is the only one that deletes the slot's
                    // LEG_QUEST_QuestID_N, which every earlier call needs in order to find N. It
                    // is also the only one that lowers the count that bounds their scan. If
                    // QuestID_N is not found, the count is left as it was.
                    RemoveCreatureQuestVariable(myCreature, sQuestID, "LEG_QUEST_QuestID", true, "", "");

                    // Renumbering reads the already-lowered count and scans one slot past it. It
                    // therefore finds the just-emptied slot N and moves every higher slot down by
                    // one.
                    if (bRenumber == true)
                    {
                        RenumberAllCreatureQuestVars(myCreature);
                    }


                    break;
                case BluePrintType.Item:
                    // The same sequence for items. The list is shorter than the creature one and
                    // treats IsObjective and ObjectiveFor as core settings rather than extras.
                    NWN2ItemBlueprint myItem = BlueprintSearch.FindItemBlueprintByResRef(sResRef, true, true, true);

                    RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_ObjectiveFor", false, "", "");
                    RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_ObjectiveAdvance", false, "", "");

                    RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_IsObjective", false, "", "");
                    RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_PCNeeds", false, "", "");
                    RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_NPCAdvance", false, "", "");
                    RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_NPCID", false, "", "");
                    RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_NextNPC", false, "", "");
                    RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_Requirement", false, "", "");
                    RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_QuestStarted", false, "", "");
                    RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_Starter", false, "", "");
                    RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_Finisher", false, "", "");
                    RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_LevelReq", false, "", "");
                    RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_ClassReq", false, "", "");
                    RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_RaceReq", false, "", "");
                    RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_AlignReq", false, "", "");
                    RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_FeatReq", false, "", "");
                    RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_ItemReq", false, "", "");
                    RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_Repeats", false, "", "");
                    RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_RepeatMins", false, "", "");
                    // Last for the same reason as in the creature branch: the earlier calls still
                    // need QuestID_N to find the slot, and the count must not shrink under them.
                    RemoveItemQuestVariable(myItem, sQuestID, "LEG_QUEST_QuestID", true, "", "");

                    // Runs only after the count has dropped, so the item renumber scan reaches the
                    // emptied slot.
                    if (bRenumber == true)
                    {
                        RenumberAllItemQuestVars(myItem);
                    }

                    break;
                case BluePrintType.Placeable:
                    // Placeable core list. The argument after the flag is the empty transfer
                    // target, and the type falls back to Integer without being used.
                    NWN2PlaceableBlueprint myPlaceable = BlueprintSearch.FindPlaceableBlueprintByResRef(sResRef, true, true, true);

                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_PCNeeds", false,"");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_MinQty", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_MaxQty", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_Chance", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_NPCAdvance", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_ExaminedMsg", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_PlaceEffect", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_FakePlaceable", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_ObjectiveAdvance", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_ItemToolEffect", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_ItemToolTarget", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_ItemToolTag", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_NPCID", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_NextNPC", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_Requirement", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_QuestStarted", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_Starter", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_Finisher", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_LevelReq", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_ClassReq", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_RaceReq", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_AlignReq", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_FeatReq", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_ItemReq", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_Repeats", false, "");
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_RepeatMins", false, "");
                    // The final call deletes QuestID_N and lowers the count, so it has to follow
                    // all the settings above.
                    RemovePlaceableQuestVariable(myPlaceable, sQuestID, "LEG_QUEST_QuestID", true, "");

                    // Shifts the remaining placeable slots down over the gap just left.
                    if (bRenumber == true)
                    {
                        RenumberAllPlaceableQuestVars(myPlaceable);
                    }
                    break;
                case BluePrintType.Trigger:
                    // Trigger core list. The count is lowered by the final QuestID call, and
                    // renumbering follows only when requested.
                    NWN2TriggerBlueprint myTrigger = BlueprintSearch.FindTriggerBlueprintByResRef(sResRef, true, true, true);
               
                    RemoveTriggerQuestVariable(myTrigger, sQuestID, "LEG_QUEST_PCNeeds", false, "");
                    RemoveTriggerQuestVariable(myTrigger, sQuestID, "LEG_QUEST_NPCAdvance", false,"");
                    RemoveTriggerQuestVariable(myTrigger, sQuestID, "LEG_QUEST_NPCID", false, "");
                    RemoveTriggerQuestVariable(myTrigger, sQuestID, "LEG_QUEST_NextNPC", false, "");
                    RemoveTriggerQuestVariable(myTrigger, sQuestID, "LEG_QUEST_Requirement", false, "");
                    RemoveTriggerQuestVariable(myTrigger, sQuestID, "LEG_QUEST_QuestStarted", false, "");
                    RemoveTriggerQuestVariable(myTrigger, sQuestID, "LEG_QUEST_Starter", false, "");
                    RemoveTriggerQuestVariable(myTrigger, sQuestID, "LEG_QUEST_Finisher", false, "");
                    RemoveTriggerQuestVariable(myTrigger, sQuestID, "LEG_QUEST_LevelReq", false, "");
                    RemoveTriggerQuestVariable(myTrigger, sQuestID, "LEG_QUEST_ClassReq", false, "");
                    RemoveTriggerQuestVariable(myTrigger, sQuestID, "LEG_QUEST_RaceReq", false, "");
                    RemoveTriggerQuestVariable(myTrigger, sQuestID, "LEG_QUEST_AlignReq", false, "");
                    RemoveTriggerQuestVariable(myTrigger, sQuestID, "LEG_QUEST_FeatReq", false, "");
                    RemoveTriggerQuestVariable(myTrigger, sQuestID, "LEG_QUEST_ItemReq", false, "");
                    // Placed last so the earlier trigger calls can still resolve the slot by quest
                    // ID.
                    RemoveTriggerQuestVariable(myTrigger, sQuestID, "LEG_QUEST_QuestID", true, "");

                    if (bRenumber == true)
                    {
                        RenumberAllTriggerQuestVars(myTrigger);
                    }

                    break;
                default:
                    break;
            }
        }



        /// <summary>
        /// Deletes one quest setting from a creature blueprint, optionally copying it first to the
        /// creature blueprint whose resref is sTransfer. sMode picks how the name is built. ALL
        /// clears sVarName_N for every slot. NAI and NAS use sVarName alone. POSTI and POSTS use
        /// sVarName followed by _ and the quest ID. Any other value uses sVarName_N for the slot
        /// holding sQuestID. An empty count value makes the whole call do nothing.
        /// </summary>
        public static void RemoveCreatureQuestVariable(NWN2CreatureBlueprint myBluePrint, string sQuestID, string sVarName, bool bDropQuestCount, string sTransfer, string sMode, string sType = "Integer")
        {
            // Starts as a non-null placeholder. Afterwards it holds the last variable fetched, and
            // the count-lowering step below checks it to learn whether the removal found anything.
            NWN2ScriptVariable myVar = new NWN2ScriptVariable();
            int iQuests;
            int i;

            // The count is read through BlueprintVars as text. An empty result ends the call
            // before any variable is touched.
            string myNum = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_TotalQuests", "Integer", "NPC");
            if (myNum == "")
            {
                return;
            }

            iQuests = Convert.ToInt32(myNum);

            // Mode ALL clears sVarName_1 through sVarName_count regardless of which quest owns
            // each slot, and copies nothing to the transfer target.
            if (sMode == "ALL")
            {
                for (i = 1; i <= iQuests; i++)
                {
                    myVar = myBluePrint.Variables.GetVariable(sVarName + "_" + i.ToString());
                    if (myVar != null)
                    {
                        myBluePrint.Variables.Remove(myVar);
                    }
                }
            }
            else if (sMode == "NAI")
            {
                // Bare-name integer. The current ValueInt is written under the same name on the
                // transfer blueprint, then the local variable is removed. A missing variable is
                // skipped without touching the target.
                myVar = myBluePrint.Variables.GetVariable(sVarName);
                if (myVar != null)
                {
                    if (sTransfer != "")
                    {
                        NWN2CreatureBlueprint TransferTarget = BlueprintSearch.FindCreatureBlueprintByResRef(sTransfer, true, true, true);
                        BlueprintVars.UpdateBluePrintVariable(TransferTarget, sVarName, "Integer", myVar.ValueInt.ToString(), "NPC");
                    }                    
                    myBluePrint.Variables.Remove(myVar);
                }
            }
            else if (sMode == "NAS")
            {
                // Bare-name string variant; ValueString is copied instead of ValueInt.
                myVar = myBluePrint.Variables.GetVariable(sVarName);
                if (myVar != null)
                {
                    if (sTransfer != "")
                    {
                        NWN2CreatureBlueprint TransferTarget = BlueprintSearch.FindCreatureBlueprintByResRef(sTransfer, true, true, true);
                        BlueprintVars.UpdateBluePrintVariable(TransferTarget, sVarName, "String", myVar.ValueString, "NPC");
                    }
                    myBluePrint.Variables.Remove(myVar);
                }
            }
            else if (sMode == "POSTI")
            {
                // The name is built from the quest ID: LEG_QUEST_Escort_1 with quest 7 gives
                // LEG_QUEST_Escort_1_7. It is copied as an integer.
                myVar = myBluePrint.Variables.GetVariable(sVarName + "_" + sQuestID);
                if (myVar != null)
                {
                    if (sTransfer != "")
                    {
                        NWN2CreatureBlueprint TransferTarget = BlueprintSearch.FindCreatureBlueprintByResRef(sTransfer, true, true, true);
                        BlueprintVars.UpdateBluePrintVariable(TransferTarget, sVarName + "_" + sQuestID, "Integer", myVar.ValueInt.ToString(), "NPC");
                    }
                    myBluePrint.Variables.Remove(myVar);
                }
            }
            else if (sMode == "POSTS")
            {
                // Same quest-ID suffix as POSTI, but copied as a string.
                myVar = myBluePrint.Variables.GetVariable(sVarName + "_" + sQuestID);
                if (myVar != null)
                {
                    if (sTransfer != "")
                    {
                        NWN2CreatureBlueprint TransferTarget = BlueprintSearch.FindCreatureBlueprintByResRef(sTransfer, true, true, true);
                        BlueprintVars.UpdateBluePrintVariable(TransferTarget, sVarName + "_" + sQuestID, "String", myVar.ValueString, "NPC");
                    }
                    myBluePrint.Variables.Remove(myVar);
                }
            }
            else
            {
                // Default path. It finds the quest's slot by comparing each LEG_QUEST_QuestID_N
                // with sQuestID, and the first match wins.
                for (i = 1; i <= iQuests; i++)
                {
                    string myQuestID = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_QuestID_" + i.ToString(), "String", "NPC");
                    if (myQuestID == sQuestID)
                    {
                        break;
                    }
                }

                // If no slot matched, i is count + 1 here, so the name looked up is one past the
                // last slot. With count 3 that is sVarName_4.
                myVar = myBluePrint.Variables.GetVariable(sVarName + "_" + i.ToString());
                if (myVar != null)
                {
                    if (sTransfer != "")
                    {
                        // The copy keeps the source slot number in the name. On the transfer
                        // blueprint the value therefore lands in slot N, whichever quest that
                        // blueprint keeps there.
                        NWN2CreatureBlueprint TransferTarget = BlueprintSearch.FindCreatureBlueprintByResRef(sTransfer, true, true, true);
                        // sType decides whether ValueInt or ValueString is copied. Any other text
                        // copies nothing, yet the source variable is still removed below.
                        switch (sType)
                        {
                            case "Integer":
                                BlueprintVars.UpdateBluePrintVariable(TransferTarget, sVarName + "_" + i.ToString(), sType, myVar.ValueInt.ToString(), "NPC");
                                break;
                            case "String":
                                BlueprintVars.UpdateBluePrintVariable(TransferTarget, sVarName + "_" + i.ToString(), sType, myVar.ValueString, "NPC");
                                break;
                            default:
                                break;                        
                        }                        
                    }
                    // Removal comes after the copy, so the value is read from the variable while
                    // it is still in the collection.
                    myBluePrint.Variables.Remove(myVar);                    
                }
            }

            // The count is lowered by one and never below zero, and only when the quest's slot
            // variable was found. The variable is removed and re-added with the new value rather
            // than edited in place. If no count variable exists, nothing is written.
            if (bDropQuestCount == true && myVar != null)
            {
                iQuests = iQuests - 1;
                if (iQuests < 0)
                {
                    iQuests = 0;
                }

                myVar = myBluePrint.Variables.GetVariable("LEG_QUEST_TotalQuests");
                if (myVar != null)
                {
                    myBluePrint.Variables.Remove(myVar);
                    myVar.ValueInt = iQuests;
                    myBluePrint.Variables.Add(myVar);
                }
            }

            // Here ALL is tested on sQuestID rather than on sMode. It removes
            // LEG_QUEST_TotalQuests itself after the per-variable work above.
            if (sQuestID == "ALL") // also delete the count:
            {
                myVar = myBluePrint.Variables.GetVariable("LEG_QUEST_TotalQuests");
                myBluePrint.Variables.Remove(myVar);
            }
        }

        /// <summary>
        /// Placeable counterpart with no mode argument. With sQuestID ALL it clears sVarName_N for
        /// every slot and then deletes the count. Any other ID removes only the setting in that
        /// quest's slot, first copying it to the placeable blueprint with resref sTransfer when
        /// that name is non-empty.
        /// </summary>
        public static void RemovePlaceableQuestVariable(NWN2PlaceableBlueprint myBluePrint, string sQuestID, string sVarName, bool bDropQuestCount, string sTransfer, string sType = "Integer")
        {
            NWN2ScriptVariable myVar = new NWN2ScriptVariable();
            int iQuests;
            int i;

            // An empty count value returns at once, before any scan or removal.
            string myNum = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_TotalQuests", "Integer", "Placeable");
            if (myNum == "")
            {
                return;
            }

            iQuests = Convert.ToInt32(myNum);

            // ALL skips the slot lookup and the transfer entirely. Every numbered copy of sVarName
            // from 1 to the count is deleted.
            if (sQuestID == "ALL")
            {
                for (i = 1; i <= iQuests; i++)
                {
                    myVar = myBluePrint.Variables.GetVariable(sVarName + "_" + i.ToString());
                    if (myVar != null)
                    {
                        myBluePrint.Variables.Remove(myVar);
                    }
                }
            }
            else
            {
                // First-match scan of LEG_QUEST_QuestID_N. A duplicate quest ID further up is
                // never reached.
                for (i = 1; i <= iQuests; i++)
                {
                    string myQuestID = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_QuestID_" + i.ToString(), "String", "Placeable");
                    if (myQuestID == sQuestID)
                    {
                        break;
                    }
                }

                // No match leaves i at count + 1, the name one past the last slot.
                myVar = myBluePrint.Variables.GetVariable(sVarName + "_" + i.ToString());

                if (myVar != null)
                {
                    if (sTransfer != "")
                    {
                        // The value is written under the same slot-numbered name on the target
                        // placeable.
                        NWN2PlaceableBlueprint TransferTarget = BlueprintSearch.FindPlaceableBlueprintByResRef(sTransfer, true, true, true);
                        // The type string selects ValueString or ValueInt. Other values copy
                        // nothing, though the source is still removed.
                        switch (sType)
                        {
                            case "String":
                                BlueprintVars.UpdateBluePrintVariable(TransferTarget, sVarName + "_" + i.ToString(), "String", myVar.ValueString, "Placeable");
                                break;
                            case "Integer":
                                BlueprintVars.UpdateBluePrintVariable(TransferTarget, sVarName + "_" + i.ToString(), "Integer", myVar.ValueInt.ToString(), "Placeable");
                                break;
                            default:
                                break;
                        }                        
                    }
                    myBluePrint.Variables.Remove(myVar);
                }
            }

            // When the quest's slot variable was found, the count is lowered by one, floored at
            // zero, and re-added with the new value.
            if (bDropQuestCount == true && myVar != null)
            {
                iQuests = iQuests - 1;
                if (iQuests < 0)
                {
                    iQuests = 0;
                }

                myVar = myBluePrint.Variables.GetVariable("LEG_QUEST_TotalQuests");
                if (myVar != null)
                {
                    myBluePrint.Variables.Remove(myVar);
                    myVar.ValueInt = iQuests;
                    myBluePrint.Variables.Add(myVar);
                }
            }

            // Follows the ALL loop, so after this step neither the numbered copies of sVarName nor
            // the count remain on the blueprint.
            if (sQuestID == "ALL") // also delete the count:
            {
                myVar = myBluePrint.Variables.GetVariable("LEG_QUEST_TotalQuests");
                myBluePrint.Variables.Remove(myVar);
            }
        }

        /// <summary>
        /// Item counterpart that supports mode ALL, mode NAI and the default slot path. Any other
        /// mode text, including POSTI, POSTS or NAS, falls into the slot path.
        /// </summary>
        public static void RemoveItemQuestVariable(NWN2ItemBlueprint myBluePrint, string sQuestID, string sVarName, bool bDropQuestCount, string sTransfer, string sMode, string sType = "Integer")
        {
            NWN2ScriptVariable myVar = new NWN2ScriptVariable();
            int iQuests;
            int i;

            // The count is read as text. An empty value ends the call with nothing removed and
            // nothing copied.
            string myNum = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_TotalQuests", "Integer", "Item");
            if (myNum == "")
            {
                return;
            }

            iQuests = Convert.ToInt32(myNum);

            // Clears sVarName_1 through sVarName_count on the item without looking at quest IDs or
            // copying anything.
            if (sMode == "ALL")
            {
                for (i = 1; i <= iQuests; i++)
                {
                    myVar = myBluePrint.Variables.GetVariable(sVarName + "_" + i.ToString());
                    if (myVar != null)
                    {
                        myBluePrint.Variables.Remove(myVar);
                    }
                }
            }
            else if (sMode == "NAI")
            {
                // Bare-name integer on the item. It is copied under the same name to the transfer
                // item when one is named, then removed.
                myVar = myBluePrint.Variables.GetVariable(sVarName);
                if (myVar != null)
                {
                    if (sTransfer != "")
                    {
                        NWN2ItemBlueprint TransferTarget = BlueprintSearch.FindItemBlueprintByResRef(sTransfer, true, true, true);
                        BlueprintVars.UpdateBluePrintVariable(TransferTarget, sVarName, "Integer", myVar.ValueInt.ToString(), "Item");
                    }                    
                    myBluePrint.Variables.Remove(myVar);
                }
            }
            else
            {
                // Slot path: the lowest slot whose QuestID equals sQuestID is the one used.
                for (i = 1; i <= iQuests; i++)
                {
                    string myQuestID = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_QuestID_" + i.ToString(), "String", "Item");
                    if (myQuestID == sQuestID)
                    {
                        break;
                    }
                }

                // With no matching slot, this looks up sVarName with suffix count + 1.
                myVar = myBluePrint.Variables.GetVariable(sVarName + "_" + i.ToString());
                if (myVar != null)
                {
                    if (sTransfer != "")
                    {
                        NWN2ItemBlueprint TransferTarget = BlueprintSearch.FindItemBlueprintByResRef(sTransfer, true, true, true);
                        // Only Integer and String copy a value. The name on the target keeps the
                        // source slot number.
                        switch (sType)
                        {
                            case "Integer":
                                BlueprintVars.UpdateBluePrintVariable(TransferTarget, sVarName + "_" + i.ToString(), "Integer", myVar.ValueInt.ToString(), "Item");

                                break;
                            case "String":
                                BlueprintVars.UpdateBluePrintVariable(TransferTarget, sVarName + "_" + i.ToString(), "String", myVar.ValueString, "Item");
                                break;
                            default:
                                break;                        
                        }                        
                    }
                    myBluePrint.Variables.Remove(myVar);
                }
            }

            // The count drops by one only when the last lookup found a variable, and it never goes
            // below zero. The count variable is taken out, given the new value and added back.
            if (bDropQuestCount == true && myVar != null)
            {
                iQuests = iQuests - 1;
                if (iQuests < 0)
                {
                    iQuests = 0;
                }

                myVar = myBluePrint.Variables.GetVariable("LEG_QUEST_TotalQuests");
                if (myVar != null)
                {
                    myBluePrint.Variables.Remove(myVar);
                    myVar.ValueInt = iQuests;
                    myBluePrint.Variables.Add(myVar);
                }
            }

            // Deletes the count too when sQuestID is ALL, which is tested independently of sMode.
            if (sQuestID == "ALL") // also delete the count:
            {
                myVar = myBluePrint.Variables.GetVariable("LEG_QUEST_TotalQuests");
                myBluePrint.Variables.Remove(myVar);
            }
        }

        /// <summary>
        /// Trigger counterpart with no mode argument. sQuestID ALL clears every numbered copy of
        /// sVarName and then the count. Any other ID removes only the copy in that quest's slot,
        /// optionally copying it first to the trigger blueprint named by sTransfer.
        /// </summary>
        public static void RemoveTriggerQuestVariable(NWN2TriggerBlueprint myBluePrint, string sQuestID, string sVarName, bool bDropQuestCount, string sTransfer, string sType = "Integer")
        {
            NWN2ScriptVariable myVar = new NWN2ScriptVariable();
            int iQuests;
            int i;

            string myNum = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_TotalQuests", "Integer", "Trigger");
            if (myNum == "")
            {
                return;
            }

            iQuests = Convert.ToInt32(myNum);

            // ALL removes slots 1 through count without consulting any QuestID or transfer target.
            if (sQuestID == "ALL")
            {
                for (i = 1; i <= iQuests; i++)
                {
                    myVar = myBluePrint.Variables.GetVariable(sVarName + "_" + i.ToString());
                    if (myVar != null)
                    {
                        myBluePrint.Variables.Remove(myVar);                        
                    }
                }
            }
            else
            {
                // Finds the slot of sQuestID by scanning QuestID_1 upward, and stops at the first
                // match.
                for (i = 1; i <= iQuests; i++)
                {
                    string myQuestID = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_QuestID_" + i.ToString(), "String", "Trigger");
                    if (myQuestID == sQuestID)
                    {
                        break;
                    }
                }

                // i is count + 1 here when the scan found no match.
                myVar = myBluePrint.Variables.GetVariable(sVarName + "_" + i.ToString());
                if (myVar != null)
                {
                    if (sTransfer != "")
                    {
                        // The target trigger receives the value under the same slot-numbered name.
                        NWN2TriggerBlueprint TransferTarget = BlueprintSearch.FindTriggerBlueprintByResRef(sTransfer, true, true, true);
                        switch (sType)
                        {
                            case "Integer":
                                BlueprintVars.UpdateBluePrintVariable(TransferTarget, sVarName + "_" + i.ToString(), "Integer", myVar.ValueInt.ToString(), "Trigger");
                                break;
                            case "String":
                                BlueprintVars.UpdateBluePrintVariable(TransferTarget, sVarName + "_" + i.ToString(), "String", myVar.ValueString, "Trigger");
                                
                                break;
                            default:
                                break;
                        }
                    }
                    myBluePrint.Variables.Remove(myVar);
                }
            }

            // The count is lowered by one, floored at zero, only when the removal found the
            // variable. It is rewritten by removing and re-adding the same variable object.
            if (bDropQuestCount == true && myVar != null)
            {
                iQuests = iQuests - 1;
                if (iQuests < 0)
                {
                    iQuests = 0;
                }

                myVar = myBluePrint.Variables.GetVariable("LEG_QUEST_TotalQuests");
                if (myVar != null)
                {
                    myBluePrint.Variables.Remove(myVar);
                    myVar.ValueInt = iQuests;
                    myBluePrint.Variables.Add(myVar);
                }
            }

            // Deletes the count after the ALL loop.
            if (sQuestID == "ALL") // also delete the count:
            {
                myVar = myBluePrint.Variables.GetVariable("LEG_QUEST_TotalQuests");
                myBluePrint.Variables.Remove(myVar);
            }
        }

        #endregion

        #region Renumbering Functions
        /// <summary>
        /// Closes one gap in the creature's slot numbering after a quest was removed. It finds the
        /// lowest slot whose LEG_QUEST_QuestID is empty, scanning up to count + 1. Then it moves
        /// every listed setting of each later slot z to z - 1, in rising order, so each target slot
        /// has been emptied before it is filled.
        /// </summary>
        public static void RenumberAllCreatureQuestVars(NWN2CreatureBlueprint myBluePrint)
        {
            string myNum = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_TotalQuests", "Integer", "NPC");
            // An empty or zero count means there are no slots to shift.
            if (myNum == "" || myNum == "0")
            {
                return;
            }
            
            // Example: slots A, B, C with B removed. The count has dropped to 2 and becomes 3
            // below. The scan stops at i = 2, where QuestID is empty, and z = 3 moves all of slot
            // 3 to slot 2, leaving A and C in slots 1 and 2.
            int iQuests = Convert.ToInt32(myNum);

            iQuests++; // will check a bit further past the stored value to prevent missing a quest with mismatched int

            int i;
            // Only the first empty slot is found, so one call closes a single gap. A second gap
            // needs another call.
            for (i = 1; i <= iQuests; i++)
            {
                string myQuestID = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_QuestID_" + i.ToString(), "String", "NPC");
                if (myQuestID == "")
                {
                    break;                          // here we go, the first empty value
                }
            }

            // With no empty slot the loop exits with i equal to count + 2 and nothing moves. When
            // the gap is the last scanned slot, i equals the limit and there is nothing after it
            // to move.
            if (i < iQuests)                        // as long as there are more than 1 quest
            {
                // Each pass shifts slot z down by one through ChangeCreatureQuestVariable, which
                // acts only on names that exist with a non-empty value. Settings missing from this
                // list keep their old numbers.
                for (int z = i + 1; z <= iQuests; z++)
                {
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_PCNeeds_" + z.ToString(), "LEG_QUEST_PCNeeds_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_Action_" + z.ToString(), "LEG_QUEST_Action_" + (z - 1).ToString(), VarType.String);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_MinQty_" + z.ToString(), "LEG_QUEST_MinQty_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_MaxQty_" + z.ToString(), "LEG_QUEST_MaxQty_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_Chance_" + z.ToString(), "LEG_QUEST_Chance_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_Item_" + z.ToString(), "LEG_QUEST_Item_" + (z - 1).ToString(), VarType.String);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_NPCAdvance_" + z.ToString(), "LEG_QUEST_NPCAdvance_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_ObjectiveAdvance_" + z.ToString(), "LEG_QUEST_ObjectiveAdvance_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_ItemToolEffect_" + z.ToString(), "LEG_QUEST_ItemToolEffect_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_ItemToolTarget_" + z.ToString(), "LEG_QUEST_ItemToolTarget_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_ItemToolTag_" + z.ToString(), "LEG_QUEST_ItemToolTag_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_NPCID_" + z.ToString(), "LEG_QUEST_NPCID_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_NextNPC_" + z.ToString(), "LEG_QUEST_NextNPC_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_Requirement_" + z.ToString(), "LEG_QUEST_Requirement_" + (z - 1).ToString(), VarType.String);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_QuestStarted_" + z.ToString(), "LEG_QUEST_QuestStarted_" + (z - 1).ToString(), VarType.String);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_Starter_" + z.ToString(), "LEG_QUEST_Starter_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_Finisher_" + z.ToString(), "LEG_QUEST_Finisher_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_LevelReq_" + z.ToString(), "LEG_QUEST_LevelReq_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_ClassReq_" + z.ToString(), "LEG_QUEST_ClassReq_" + (z - 1).ToString(), VarType.String);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_RaceReq_" + z.ToString(), "LEG_QUEST_RaceReq_" + (z - 1).ToString(), VarType.String);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_FeatReq_" + z.ToString(), "LEG_QUEST_FeatReq_" + (z - 1).ToString(), VarType.String);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_AlignReq_" + z.ToString(), "LEG_QUEST_AlignReq_" + (z - 1).ToString(), VarType.String);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_ItemReq_" + z.ToString(), "LEG_QUEST_ItemReq_" + (z - 1).ToString(), VarType.String);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_Reluctant_" + z.ToString(), "LEG_QUEST_Reluctant_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_Repeats_" + z.ToString(), "LEG_QUEST_Repeats_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_RepeatMins_" + z.ToString(), "LEG_QUEST_RepeatMins_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_SE_MyFlag_" + z.ToString(), "LEG_QUEST_SE_MyFlag_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_SE_PartyOBJ_" + z.ToString(), "LEG_QUEST_SE_PartyOBJ_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_AltMessage_" + z.ToString(), "LEG_QUEST_AltMessage_" + (z - 1).ToString(), VarType.String);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_SE_MyEvent_" + z.ToString(), "LEG_QUEST_SE_MyEvent_" + (z - 1).ToString(), VarType.String);
                    // QuestID moves with the other settings, so later lookups by quest ID find the
                    // shifted slot.
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_QuestID_" + z.ToString(), "LEG_QUEST_QuestID_" + (z - 1).ToString(), VarType.String);

                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_IsObjective_" + z.ToString(), "LEG_QUEST_IsObjective_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_ObjectiveFor_" + z.ToString(), "LEG_QUEST_ObjectiveFor_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_OtherObjectivesDone_" + z.ToString(), "LEG_QUEST_OtherObjectivesDone_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_CompleteOldObjectives_" + z.ToString(), "LEG_QUEST_CompleteOldObjectives_" + (z - 1).ToString(), VarType.Integer);
                    ChangeCreatureQuestVariable(myBluePrint, "LEG_QUEST_DeedQty_" + z.ToString(), "LEG_QUEST_DeedQty_" + (z - 1).ToString(), VarType.Integer);
                }
            }
        }

        /// <summary>
        /// Placeable version of the same gap-closing shift: it finds the first empty QuestID up to
        /// count + 1 and moves each later slot down by one, using the placeable's own list of
        /// settings.
        /// </summary>
        public static void RenumberAllPlaceableQuestVars(NWN2PlaceableBlueprint myBluePrint)
        {
            string myNum = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_TotalQuests", "Integer", "Placeable");
            // An empty or zero count returns without scanning.
            if (myNum == "" || myNum == "0")
            {
                return;
            }

            int iQuests = Convert.ToInt32(myNum);

            // One slot past the count is scanned because removal has already lowered the count, so
            // the emptied slot may sit one past the new count.
            iQuests++; // will check a bit further past the stored value to prevent missing a quest with mismatched int

            int i;
            for (i = 1; i <= iQuests; i++)
            {
                string myQuestID = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_QuestID_" + i.ToString(), "String", "Placeable");
                if (myQuestID == "")
                {
                    break;                          // here we go, the first empty value
                }
            }

            if (i < iQuests)                        // as long as there are more than 1 quest
            {
                // Moves slot i + 1 into the gap, then i + 2 into the slot just emptied, and so on
                // up to the scan limit.
                for (int z = i + 1; z <= iQuests; z++)
                {
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_PCNeeds_" + z.ToString(), "LEG_QUEST_PCNeeds_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_Action_" + z.ToString(), "LEG_QUEST_Action_" + (z - 1).ToString(), VarType.String);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_MinQty_" + z.ToString(), "LEG_QUEST_MinQty_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_MaxQty_" + z.ToString(), "LEG_QUEST_MaxQty_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_Chance_" + z.ToString(), "LEG_QUEST_Chance_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_Item_" + z.ToString(), "LEG_QUEST_Item_" + (z - 1).ToString(), VarType.String);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_NPCAdvance_" + z.ToString(), "LEG_QUEST_NPCAdvance_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_ExaminedMsg_" + z.ToString(), "LEG_QUEST_ExaminedMsg_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_PlaceEffect_" + z.ToString(), "LEG_QUEST_PlaceEffect_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_FakePlaceable_" + z.ToString(), "LEG_QUEST_FakePlaceable_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_ObjectiveAdvance_" + z.ToString(), "LEG_QUEST_ObjectiveAdvance_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_ItemToolEffect_" + z.ToString(), "LEG_QUEST_ItemToolEffect_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_ItemToolTarget_" + z.ToString(), "LEG_QUEST_ItemToolTarget_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_ItemToolTag_" + z.ToString(), "LEG_QUEST_ItemToolTag_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_NPCID_" + z.ToString(), "LEG_QUEST_NPCID_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_NextNPC_" + z.ToString(), "LEG_QUEST_NextNPC_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_Requirement_" + z.ToString(), "LEG_QUEST_Requirement_" + (z - 1).ToString(), VarType.String);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_QuestStarted_" + z.ToString(), "LEG_QUEST_QuestStarted_" + (z - 1).ToString(), VarType.String);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_Starter_" + z.ToString(), "LEG_QUEST_Starter_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_Finisher_" + z.ToString(), "LEG_QUEST_Finisher_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_LevelReq_" + z.ToString(), "LEG_QUEST_LevelReq_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_ClassReq_" + z.ToString(), "LEG_QUEST_ClassReq_" + (z - 1).ToString(), VarType.String);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_RaceReq_" + z.ToString(), "LEG_QUEST_RaceReq_" + (z - 1).ToString(), VarType.String);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_FeatReq_" + z.ToString(), "LEG_QUEST_FeatReq_" + (z - 1).ToString(), VarType.String);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_AlignReq_" + z.ToString(), "LEG_QUEST_AlignReq_" + (z - 1).ToString(), VarType.String);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_ItemReq_" + z.ToString(), "LEG_QUEST_ItemReq_" + (z - 1).ToString(), VarType.String);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_Reluctant_" + z.ToString(), "LEG_QUEST_Reluctant_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_Repeats_" + z.ToString(), "LEG_QUEST_Repeats_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_RepeatMins_" + z.ToString(), "LEG_QUEST_RepeatMins_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_SE_MyFlag_" + z.ToString(), "LEG_QUEST_SE_MyFlag_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_SE_PartyOBJ_" + z.ToString(), "LEG_QUEST_SE_PartyOBJ_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_AltMessage_" + z.ToString(), "LEG_QUEST_AltMessage_" + (z - 1).ToString(), VarType.String);
                    // Moves the quest ID with its settings so slot lookups stay consistent after
                    // the shift.
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_QuestID_" + z.ToString(), "LEG_QUEST_QuestID_" + (z - 1).ToString(), VarType.String);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_IsObjective_" + z.ToString(), "LEG_QUEST_IsObjective_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_ObjectiveFor_" + z.ToString(), "LEG_QUEST_ObjectiveFor_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_OtherObjectivesDone_" + z.ToString(), "LEG_QUEST_OtherObjectivesDone_" + (z - 1).ToString(), VarType.Integer);
                    ChangePlaceableQuestVariable(myBluePrint, "LEG_QUEST_CompleteOldObjectives_" + z.ToString(), "LEG_QUEST_CompleteOldObjectives_" + (z - 1).ToString(), VarType.Integer);
                }
            }
        }

        /// <summary>
        /// Item version of the gap-closing shift. It uses the same empty-slot scan and moves a
        /// shorter list of settings from each later slot to the one below.
        /// </summary>
        public static void RenumberAllItemQuestVars(NWN2ItemBlueprint myBluePrint)
        {
            string myNum = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_TotalQuests", "Integer", "Item");
            // Returns without work for an empty or zero count.
            if (myNum == "" || myNum == "0")
            {
                return;
            }

            int iQuests = Convert.ToInt32(myNum);

            iQuests++; // will check a bit further past the stored value to prevent missing a quest with mismatched int

            int i;
            for (i = 1; i <= iQuests; i++)
            {
                string myQuestID = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_QuestID_" + i.ToString(), "String", "Item");
                if (myQuestID == "")
                {
                    break;                          // here we go, the first empty value
                }          
            }

            if (i < iQuests)                        // as long as there are more than 1 quest
            {
                // Rising order matters: each slot z - 1 is emptied by the previous pass before
                // slot z is moved into it.
                for (int z = i + 1; z <= iQuests; z++)
                {
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_PCNeeds_" + z.ToString(), "LEG_QUEST_PCNeeds_" + (z - 1).ToString(), VarType.Integer);                    
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_NextNPC_" + z.ToString(), "LEG_QUEST_NextNPC_" + (z - 1).ToString(), VarType.Integer);
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_NPCAdvance_" + z.ToString(), "LEG_QUEST_NPCAdvance_" + (z - 1).ToString(), VarType.Integer);
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_ObjectiveAdvance_" + z.ToString(), "LEG_QUEST_ObjectiveAdvance_" + (z - 1).ToString(), VarType.Integer);
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_NPCID_" + z.ToString(), "LEG_QUEST_NPCID_" + (z - 1).ToString(), VarType.Integer);
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_Requirement_" + z.ToString(), "LEG_QUEST_Requirement_" + (z - 1).ToString(), VarType.String);
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_QuestStarted_" + z.ToString(), "LEG_QUEST_QuestStarted_" + (z - 1).ToString(), VarType.String);
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_Starter_" + z.ToString(), "LEG_QUEST_Starter_" + (z - 1).ToString(), VarType.Integer);
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_Finisher_" + z.ToString(), "LEG_QUEST_Finisher_" + (z - 1).ToString(), VarType.Integer);
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_LevelReq_" + z.ToString(), "LEG_QUEST_LevelReq_" + (z - 1).ToString(), VarType.Integer);
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_ClassReq_" + z.ToString(), "LEG_QUEST_ClassReq_" + (z - 1).ToString(), VarType.String);
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_RaceReq_" + z.ToString(), "LEG_QUEST_RaceReq_" + (z - 1).ToString(), VarType.String);
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_FeatReq_" + z.ToString(), "LEG_QUEST_FeatReq_" + (z - 1).ToString(), VarType.String);
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_AlignReq_" + z.ToString(), "LEG_QUEST_AlignReq_" + (z - 1).ToString(), VarType.String);
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_ItemReq_" + z.ToString(), "LEG_QUEST_ItemReq_" + (z - 1).ToString(), VarType.String);
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_Repeats_" + z.ToString(), "LEG_QUEST_Repeats_" + (z - 1).ToString(), VarType.Integer);
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_RepeatMins_" + z.ToString(), "LEG_QUEST_RepeatMins_" + (z - 1).ToString(), VarType.Integer);
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_SE_MyFlag_" + z.ToString(), "LEG_QUEST_SE_MyFlag_" + (z - 1).ToString(), VarType.Integer);
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_SE_PartyOBJ_" + z.ToString(), "LEG_QUEST_SE_PartyOBJ_" + (z - 1).ToString(), VarType.Integer);
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_AltMessage_" + z.ToString(), "LEG_QUEST_AltMessage_" + (z - 1).ToString(), VarType.String);
                    // The item's QuestID is shifted alongside its settings.
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_QuestID_" + z.ToString(), "LEG_QUEST_QuestID_" + (z - 1).ToString(), VarType.String);
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_IsObjective_" + z.ToString(), "LEG_QUEST_IsObjective_" + (z - 1).ToString(), VarType.Integer);
                    ChangeItemQuestVariable(myBluePrint, "LEG_QUEST_ObjectiveFor_" + z.ToString(), "LEG_QUEST_ObjectiveFor_" + (z - 1).ToString(), VarType.Integer);
                }
            }
        }

        /// <summary>
        /// Trigger version of the gap-closing shift, with its own list of settings to move.
        /// </summary>
        public static void RenumberAllTriggerQuestVars(NWN2TriggerBlueprint myBluePrint)
        {
            string myNum = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_TotalQuests", "Integer", "Trigger");
            // An empty or zero count means nothing to renumber.
            if (myNum == "" || myNum == "0")
            {
                return;
            }  

            int iQuests = Convert.ToInt32(myNum);

            iQuests++; // will check a bit further past the stored value to prevent missing a quest with mismatched int

            int i;
            for (i = 1; i <= iQuests; i++)
            {
                string myQuestID = BlueprintVars.GetBluePrintVariable(myBluePrint, "LEG_QUEST_QuestID_" + i.ToString(), "String", "Trigger");
                if (myQuestID == "")
                {
                    break;                          // here we go, the first empty value
                }           
            }

            if (i < iQuests)                        // as long as there are more than 1 quest
            {
                // Shifts each later trigger slot down by one, in rising order, starting with the
                // slot just past the gap.
                for (int z = i + 1; z <= iQuests; z++)
                {
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_PCNeeds_" + z.ToString(), "LEG_QUEST_PCNeeds_" + (z - 1).ToString(), VarType.Integer);                    
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_Action_" + z.ToString(), "LEG_QUEST_Action_" + (z - 1).ToString(), VarType.String);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_MinQty_" + z.ToString(), "LEG_QUEST_MinQty_" + (z - 1).ToString(), VarType.Integer);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_MaxQty_" + z.ToString(), "LEG_QUEST_MaxQty_" + (z - 1).ToString(), VarType.Integer);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_NPCAdvance_" + z.ToString(), "LEG_QUEST_NPCAdvance_" + (z - 1).ToString(), VarType.Integer);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_ObjectiveAdvance_" + z.ToString(), "LEG_QUEST_ObjectiveAdvance_" + (z - 1).ToString(), VarType.Integer);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_NPCID_" + z.ToString(), "LEG_QUEST_NPCID_" + (z - 1).ToString(), VarType.Integer);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_NextNPC_" + z.ToString(), "LEG_QUEST_NextNPC_" + (z - 1).ToString(), VarType.Integer);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_Requirement_" + z.ToString(), "LEG_QUEST_Requirement_" + (z - 1).ToString(), VarType.String);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_QuestStarted_" + z.ToString(), "LEG_QUEST_QuestStarted_" + (z - 1).ToString(), VarType.String);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_Starter_" + z.ToString(), "LEG_QUEST_Starter_" + (z - 1).ToString(), VarType.Integer);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_Finisher_" + z.ToString(), "LEG_QUEST_Finisher_" + (z - 1).ToString(), VarType.Integer);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_LevelReq_" + z.ToString(), "LEG_QUEST_LevelReq_" + (z - 1).ToString(), VarType.Integer);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_ClassReq_" + z.ToString(), "LEG_QUEST_ClassReq_" + (z - 1).ToString(), VarType.String);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_RaceReq_" + z.ToString(), "LEG_QUEST_RaceReq_" + (z - 1).ToString(), VarType.String);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_FeatReq_" + z.ToString(), "LEG_QUEST_FeatReq_" + (z - 1).ToString(), VarType.String);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_AlignReq_" + z.ToString(), "LEG_QUEST_AlignReq_" + (z - 1).ToString(), VarType.String);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_ItemReq_" + z.ToString(), "LEG_QUEST_ItemReq_" + (z - 1).ToString(), VarType.String);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_Reluctant_" + z.ToString(), "LEG_QUEST_Reluctant_" + (z - 1).ToString(), VarType.Integer);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_Repeats_" + z.ToString(), "LEG_QUEST_Repeats_" + (z - 1).ToString(), VarType.Integer);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_RepeatMins_" + z.ToString(), "LEG_QUEST_RepeatMins_" + (z - 1).ToString(), VarType.Integer);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_SE_MyFlag_" + z.ToString(), "LEG_QUEST_SE_MyFlag_" + (z - 1).ToString(), VarType.Integer);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_SE_PartyOBJ_" + z.ToString(), "LEG_QUEST_SE_PartyOBJ_" + (z - 1).ToString(), VarType.Integer);
                    // The QuestID moves too, so the slot scan in the removers still finds this
                    // quest.
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_QuestID_" + z.ToString(), "LEG_QUEST_QuestID_" + (z - 1).ToString(), VarType.String);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_IsObjective_" + z.ToString(), "LEG_QUEST_IsObjective_" + (z - 1).ToString(), VarType.Integer);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_ObjectiveFor_" + z.ToString(), "LEG_QUEST_ObjectiveFor_" + (z - 1).ToString(), VarType.Integer);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_OtherObjectivesDone_" + z.ToString(), "LEG_QUEST_OtherObjectivesDone_" + (z - 1).ToString(), VarType.Integer);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_CompleteOldObjectives_" + z.ToString(), "LEG_QUEST_CompleteOldObjectives_" + (z - 1).ToString(), VarType.Integer);
                    ChangeTriggerQuestVariable(myBluePrint, "LEG_QUEST_DeedQty_" + z.ToString(), "LEG_QUEST_DeedQty_" + (z - 1).ToString(), VarType.Integer);
                }
            }
        }
        #endregion

        #region Variable Change Functions

        /// <summary>
        /// Renames a creature variable from sOldVar to sNewVar, keeping its value and its String or
        /// Integer kind. The value is read as text through BlueprintVars and written under the new
        /// name before the old name is removed, so it exists under at least one name throughout. An
        /// empty read leaves both names untouched, including any existing sNewVar.
        /// </summary>
        public static void ChangeCreatureQuestVariable(NWN2CreatureBlueprint myBluePrint, string sOldVar, string sNewVar, VarType myVarType)
        {
            string myVarValue = "";
            switch (myVarType)
            {
                case VarType.String:
                    myVarValue = BlueprintVars.GetBluePrintVariable(myBluePrint, sOldVar, "String", "NPC");
                    break;
                case VarType.Integer:
                    myVarValue = BlueprintVars.GetBluePrintVariable(myBluePrint, sOldVar, "Integer", "NPC");
                    break;
                default:
                    break;
            }

            // Any non-empty text is moved, including "0".
            if (myVarValue != "" || myVarValue == "0")
            {
                switch (myVarType)
                {
                    case VarType.String:
                        BlueprintVars.UpdateBluePrintVariable(myBluePrint, sNewVar, "String", myVarValue, "NPC");
                        BlueprintVars.RemoveBluePrintVariable(myBluePrint, sOldVar, "String", "NPC");
                        break;
                    case VarType.Integer:
                        BlueprintVars.UpdateBluePrintVariable(myBluePrint, sNewVar, "Integer", myVarValue, "NPC");
                        BlueprintVars.RemoveBluePrintVariable(myBluePrint, sOldVar, "Integer", "NPC");
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Placeable rename. It reads sOldVar as text, writes it to sNewVar with the same kind,
        /// then removes sOldVar. Nothing happens when the read is empty.
        /// </summary>
        public static void ChangePlaceableQuestVariable(NWN2PlaceableBlueprint myBluePrint, string sOldVar, string sNewVar, VarType myVarType)
        {
            string myVarValue = "";
            switch (myVarType)
            {
                case VarType.String:
                    myVarValue = BlueprintVars.GetBluePrintVariable(myBluePrint, sOldVar, "String", "Placeable");
                    break;
                case VarType.Integer:
                    myVarValue = BlueprintVars.GetBluePrintVariable(myBluePrint, sOldVar, "Integer", "Placeable");
                    break;
                default:
                    break;
            }

            // An empty value skips the move entirely, leaving sNewVar as it was.
            if (myVarValue != "")
            {
                switch (myVarType)
                {
                    case VarType.String:
                        BlueprintVars.UpdateBluePrintVariable(myBluePrint, sNewVar, "String", myVarValue, "Placeable");
                        BlueprintVars.RemoveBluePrintVariable(myBluePrint, sOldVar, "String", "Placeable");
                        break;
                    case VarType.Integer:
                        BlueprintVars.UpdateBluePrintVariable(myBluePrint, sNewVar, "Integer", myVarValue, "Placeable");
                        BlueprintVars.RemoveBluePrintVariable(myBluePrint, sOldVar, "Integer", "Placeable");
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Item rename. The value is copied to the new name before the old name is removed, and
        /// only when the read returned non-empty text.
        /// </summary>
        public static void ChangeItemQuestVariable(NWN2ItemBlueprint myBluePrint, string sOldVar, string sNewVar, VarType myVarType)
        {
            string myVarValue = "";
            switch (myVarType)
            {
                case VarType.String:
                    myVarValue = BlueprintVars.GetBluePrintVariable(myBluePrint, sOldVar, "String", "Item");
                    break;
                case VarType.Integer:
                    myVarValue = BlueprintVars.GetBluePrintVariable(myBluePrint, sOldVar, "Integer", "Item");
                    break;
                default:
                    break;
            }

            // An empty read leaves both names as they are.
            if (myVarValue != "")
            {
                switch (myVarType)
                {
                    case VarType.String:
                        BlueprintVars.UpdateBluePrintVariable(myBluePrint, sNewVar, "String", myVarValue, "Item");
                        BlueprintVars.RemoveBluePrintVariable(myBluePrint, sOldVar, "String", "Item");
                        break;
                    case VarType.Integer:
                        BlueprintVars.UpdateBluePrintVariable(myBluePrint, sNewVar, "Integer", myVarValue, "Item");
                        BlueprintVars.RemoveBluePrintVariable(myBluePrint, sOldVar, "Integer", "Item");
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Trigger rename with the same read, write, then remove order and the same skip on empty
        /// values.
        /// </summary>
        public static void ChangeTriggerQuestVariable(NWN2TriggerBlueprint myBluePrint, string sOldVar, string sNewVar, VarType myVarType)
        {
            string myVarValue = "";
            switch (myVarType)
            {
                case VarType.String:
                    myVarValue = BlueprintVars.GetBluePrintVariable(myBluePrint, sOldVar, "String", "Trigger");
                    break;
                case VarType.Integer:
                    myVarValue = BlueprintVars.GetBluePrintVariable(myBluePrint, sOldVar, "Integer", "Trigger");
                    break;
                default:
                    break;
            }

            // Moves the value only when the old name yielded non-empty text.
            if (myVarValue != "")
            {
                switch (myVarType)
                {
                    case VarType.String:
                        BlueprintVars.UpdateBluePrintVariable(myBluePrint, sNewVar, "String", myVarValue, "Trigger");
                        BlueprintVars.RemoveBluePrintVariable(myBluePrint, sOldVar, "String", "Trigger");
                        break;
                    case VarType.Integer:
                        BlueprintVars.UpdateBluePrintVariable(myBluePrint, sNewVar, "Integer", myVarValue, "Trigger");
                        BlueprintVars.RemoveBluePrintVariable(myBluePrint, sOldVar, "Integer", "Trigger");
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Applies quest conventions to an existing item blueprint according to two QuestConfig
        /// switches. Each switch is on only for the exact text TRUE. One switch rewrites the
        /// classification path to include the quest ID; the other marks the displayed name.
        /// </summary>
        public static void UpdateItemClassificationAndName(NWN2ItemBlueprint myItemBluePrint, string sClassification, string sQuestID)
        {
            QuestConfig myConfig = new QuestConfig();

            // The comparison is case-sensitive, so a setting of true or True leaves the
            // classification unchanged.
            if (myConfig.OrganizeExistingBlueprints == "TRUE")
            {
                // Example: classification "Items" with quest "12" becomes "Rendalio
                // Quest|Items|12".
                sClassification = "Rendalio Quest|" + sClassification + "|" + sQuestID;
                myItemBluePrint.Classification = sClassification;
            }

            // Independent of the classification switch: either, both or neither change may be
            // applied.
            if (myConfig.QuestIDOnExistingBluePrints == "TRUE")
            {
                // The current localized name is passed through Utility.StripQuotes before it is
                // tested and extended.
                string sOldName = Utility.StripQuotes(myItemBluePrint.LocalizedName.ToString());
                // Regex.Match with the plain pattern Quest is a case-sensitive substring test.
                // Iron Key becomes Iron Key {Quest}, while Questing Blade or a name that already
                // carries {Quest} is left alone; lowercase quest does not count.
                if (!System.Text.RegularExpressions.Regex.Match(sOldName, "Quest").Success)
                {
                    sOldName = sOldName + " {Quest}";
                    // The new name is set only for the current language and the male gender form.
                    myItemBluePrint.LocalizedName.SetString(Utility.RemoveSlashesString(sOldName), BWLanguages.CurrentLanguage, BWLanguages.Gender.Male);
                }
            }
	}
        #endregion

        #region SQL Functions
        /// <summary>
        /// Looks up a quest title by ID in the prefixed mainquests table. The ID is bound as a
        /// parameter. If several rows match, the last one read is kept. No rows gives an empty
        /// string, and so does a MySqlException, after an error dialog.
        /// </summary>
        public static string GetQuestName(string sQuestID)
        {
            // SQLConnect supplies the connection string and QuestConfig the table prefix. Both are
            // created anew on every call.
            SQLConnect myConnect = new SQLConnect();
            QuestConfig myConfig = new QuestConfig();

            String myResult = "";

            // Example: with prefix leg the table queried is leg_mainquests, filtered by the bound
            // QuestID.
            String myQuery = "SELECT `Title` FROM `" + myConfig.QuestDBPrefix + "_mainquests` WHERE `QuestID` = @QuestID;";

            try
            {
                // A new connection per call. It is opened only after the command and its parameter
                // are set up.
                MySql.Data.MySqlClient.MySqlConnection conn = new MySql.Data.MySqlClient.MySqlConnection(myConnect.ConString);
                MySql.Data.MySqlClient.MySqlCommand myCmd = new MySql.Data.MySqlClient.MySqlCommand(myQuery, conn);
                myCmd.Parameters.AddWithValue("@QuestID", sQuestID);

                conn.Open();
                MySql.Data.MySqlClient.MySqlDataReader myReader = myCmd.ExecuteReader();

                // Only the first column is read, and each row overwrites the previous result.
                while (myReader.Read())
                {
                    myResult = myReader.GetString(0);
                }

                // The reader is closed before the connection it reads from.
                myReader.Close();
                conn.Close();

            }
            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
                // Only MySqlException is caught here. MessageBox.Show blocks until the dialog is
                // dismissed, and any other exception type propagates to the caller.
                MessageBox.Show("Error " + ex.Number + " has occurred: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Empty string when no row matched or the query failed with a MySqlException.
            return myResult;
        }

        /// <summary>
        /// Reads one column from a prefixed table, filtered by a single column equal to a value.
        /// Table and column names are joined into the SQL text inside backticks, while only the
        /// compared value is bound as a parameter. Like GetQuestName, it returns the last matching
        /// row's value or an empty string.
        /// </summary>
        public static string GetSQLDataField(string sTable, string sFieldName, string Parameter1, string Parameter1Value)
        {
            SQLConnect myConnect = new SQLConnect();
            QuestConfig myConfig = new QuestConfig();

            String myResult = "";

            // Example: GetSQLDataField("mainquests", "Title", "QuestID", "12") runs SELECT `Title`
            // FROM `<prefix>_mainquests` WHERE `QuestID` = @Value1, with @Value1 bound to 12.
            String myQuery = "SELECT `" + sFieldName + "` FROM `" + myConfig.QuestDBPrefix + "_" +sTable+ "` WHERE `"+Parameter1+"` = @Value1;";

            try
            {
                MySql.Data.MySqlClient.MySqlConnection conn = new MySql.Data.MySqlClient.MySqlConnection(myConnect.ConString);
                MySql.Data.MySqlClient.MySqlCommand myCmd = new MySql.Data.MySqlClient.MySqlCommand(myQuery, conn);
                myCmd.Parameters.AddWithValue("@Value1", Parameter1Value);

                conn.Open();
                MySql.Data.MySqlClient.MySqlDataReader myReader = myCmd.ExecuteReader();

                // Each row read replaces the previous value, so the result comes from the last row
                // returned.
                while (myReader.Read())
                {
                    myResult = myReader.GetString(0);
                }

                myReader.Close();
                conn.Close();

            }
            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
                // A MySqlException is shown in a dialog and the method then returns whatever
                // myResult holds at that point.
                MessageBox.Show("Error " + ex.Number + " has occurred: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return myResult;
        }

        /// <summary>
        /// Two-condition variant. Both column comparisons must hold because they are joined with
        /// AND, and each value is bound to its own parameter.
        /// </summary>
        public static string GetSQLDataField(string sTable, string sFieldName, string Parameter1, string Parameter1Value, string Parameter2, string Parameter2Value)
        {
            SQLConnect myConnect = new SQLConnect();
            QuestConfig myConfig = new QuestConfig();

            String myResult = "";

            // Example: columns QuestID and NPCID with values 12 and 3 give WHERE `QuestID` =
            // @Value1 AND `NPCID` = @Value2, bound in that order.
            String myQuery = "SELECT `" + sFieldName + "` FROM `" + myConfig.QuestDBPrefix + "_" + sTable + "` WHERE `" + Parameter1 + "` = @Value1 AND `"+Parameter2+"` = @Value2;";

            try
            {
                MySql.Data.MySqlClient.MySqlConnection conn = new MySql.Data.MySqlClient.MySqlConnection(myConnect.ConString);
                MySql.Data.MySqlClient.MySqlCommand myCmd = new MySql.Data.MySqlClient.MySqlCommand(myQuery, conn);
                myCmd.Parameters.AddWithValue("@Value1", Parameter1Value);
                myCmd.Parameters.AddWithValue("@Value2", Parameter2Value);

                conn.Open();
                MySql.Data.MySqlClient.MySqlDataReader myReader = myCmd.ExecuteReader();

                // Keeps the first column of the last matching row.
                while (myReader.Read())
                {
                    myResult = myReader.GetString(0);
                }

                myReader.Close();
                conn.Close();

            }
            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
                MessageBox.Show("Error " + ex.Number + " has occurred: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return myResult;
        }

        public static string GetSQLDataField(string sTable, string sFieldName, string Parameter1, string Parameter1Value, string Parameter2, string Parameter2Value, string Parameter3, string Parameter3Value)
        {
            SQLConnect myConnect = new SQLConnect();
            QuestConfig myConfig = new QuestConfig();

            String myResult = "";

            // Column names go into the text in argument order, each paired with the parameter of
            // the same position.
            String myQuery = "SELECT `" + sFieldName + "` FROM `" + myConfig.QuestDBPrefix + "_" + sTable + "` WHERE `" + Parameter1 + "` = @Value1 AND `" + Parameter2 + "` = @Value2 AND `"+Parameter3+"` = @Value3;";

            try
            {
                MySql.Data.MySqlClient.MySqlConnection conn = new MySql.Data.MySqlClient.MySqlConnection(myConnect.ConString);
                MySql.Data.MySqlClient.MySqlCommand myCmd = new MySql.Data.MySqlClient.MySqlCommand(myQuery, conn);
                myCmd.Parameters.AddWithValue("@Value1", Parameter1Value);
                myCmd.Parameters.AddWithValue("@Value2", Parameter2Value);
                myCmd.Parameters.AddWithValue("@Value3", Parameter3Value);

                conn.Open();
                MySql.Data.MySqlClient.MySqlDataReader myReader = myCmd.ExecuteReader();

                // Later rows overwrite earlier ones, so only the last row's first column is
                // returned.
                while (myReader.Read())
                {
                    myResult = myReader.GetString(0);
                }

                myReader.Close();
                conn.Close();

            }
            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
                MessageBox.Show("Error " + ex.Number + " has occurred: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


            return myResult;
        }

        /// <summary>
        /// Fills myCombo with quest titles from the mainquests table, sorted by title. The method
        /// also appends matching entries to the two lists, so index k of the combo items,
        /// myQuestList and myQuestIDList refers to the same quest as long as all three started
        /// aligned. Existing entries are kept and new ones are appended after them.
        /// </summary>
        public static void PopulateQuestComboBox(ComboBox myCombo, ref List<String> myQuestList, ref List<String> myQuestIDList)
        {
            QuestConfig myConfig = new QuestConfig();
            SQLConnect myConnect = new SQLConnect();
            try
            {
                // GROUP BY QuestID collapses rows that share an ID into one row each. ORDER BY
                // Title then sets the order in which they are added.
                String myQuery = "SELECT QuestID, Title FROM `" + myConfig.QuestDBPrefix + "_mainquests` GROUP BY `QuestID` ORDER BY `Title`";
                MySql.Data.MySqlClient.MySqlConnection conn = new MySql.Data.MySqlClient.MySqlConnection(myConnect.ConString);
                MySql.Data.MySqlClient.MySqlCommand myCmd = new MySql.Data.MySqlClient.MySqlCommand(myQuery, conn);
                
                // A new connection is opened for this single read and closed after the loop on
                // success.
                conn.Open();
                MySql.Data.MySqlClient.MySqlDataReader myReader = myCmd.ExecuteReader();
                
                while (myReader.Read())
                {
                    // The quest ID is read as a string from the first column.
                    String sQuestID = myReader.GetString(0);
                    // GetValue followed by ToString turns a NULL title into an empty string
                    // instead of throwing, so such rows fall to the empty-title check below.
                    String sTitle = myReader.GetValue(1).ToString();
                    // Rows with an empty title are skipped in all three collections together,
                    // which keeps their indexes aligned.
                    if (sTitle != "")
                    {
                        myQuestList.Add(sTitle);
                        myQuestIDList.Add(sQuestID);
                        // The combo gets only the title. The ID for a selected index has to be
                        // read from myQuestIDList at the same position.
                        myCombo.Items.Add(sTitle);
                    }
                }
                
                myReader.Close();
                conn.Close();
                
            }
            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
                // Reports the MySQL error in a dialog. Entries added before the failure stay in
                // the combo and the lists.
                MessageBox.Show("Error " + ex.Number + " has occurred: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
