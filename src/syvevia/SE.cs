/*
 * Scans a creature blueprint's NPC variables for the numbered quest event whose name is "Death".
 * It reads the event count, then checks each numbered event-name variable in turn through
 * BlueprintVars, stopping at the first match.
 */
using System.Windows.Forms;
using System;
using NWN2Toolset.NWN2.UI.Forms;
using NWN2Toolset.Plugins;
using NWN2Toolset.NWN2.Data;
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
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.IO.Erf;
using OEIShared.IO.Resources;
using OEIShared.Utils;
using OEIShared.RyzomCore;

namespace syvevia
{
	public class SE
	{
		// Returns the event number for the death event, or an empty string for no matches
		public static string GetDeathFlagID (NWN2CreatureBlueprint oCreature) 
        {
        	int events;
			string returnFlag = "";
			// Only a non-empty count leads to the scan below.
			String sEvents = BlueprintVars.GetBluePrintVariable(oCreature, "LEG_QUEST_SE_Events", "Integer", "NPC");
			String sEventNo;
				
            // If the event count is found, check each event for the death event
			if (sEvents != "")
			{
                // A count that is not numeric makes Convert.ToInt32 throw a FormatException
                // instead of returning an empty string.
                events = Convert.ToInt32(sEvents);

                // Events run from 1 to the count inclusive, and a count of zero or less skips the
                // loop. With 3 events where events 2 and 3 both read "Death", "2" is returned.
                for (int k = 1; k <= events; k++)
                {
                    sEventNo = k.ToString();
					if(BlueprintVars.GetBluePrintVariable(oCreature, "LEG_QUEST_SE_MyEvent_" + sEventNo, "String", "NPC") == "Death")
						{
							return sEventNo;
						}
                }
            }
            return returnFlag;
        }
    	}
}
