using System.Windows.Forms;
using System;
using System.IO;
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
using System.Text;

namespace syvevia
{
	public class Utility
	{
    	// Counts the lines in the given file
    	public static long CountLinesInFile(string f)
		{
    		// Counts lines the way ReadLine returns them, so an empty file gives 0 and a final
    		// line with no line break still counts.
    		long count = 0;
    		using (StreamReader r = new StreamReader(f))
			{
        			while (r.ReadLine() != null)
				{
					count++;
				}
			}
			return count;
			}
			
		/// <summary>
		/// Makes a tag by removing spaces, single quotes and backslashes and lowering the case; for
		/// example "Bob's Inn" becomes "bobsinn".
		/// </summary>
		public static string GetCleanTagString(string sText)
			{
				sText = sText.Replace(" ", "");
				sText = sText.ToLower();
				sText = sText.Replace("'", "");
                sText = sText.Replace(@"\", "");

				return sText;
			}

		/// <summary>
		/// Puts a backslash before each single quote, so O'Neil becomes O\'Neil.
		/// </summary>
		public static string GetCleanString(string sText)
			{
				// This replaces a single quote with an escaped single quote
				sText = sText.Replace("'", "\\" + "'");

				return sText;
			}

		public static string RemoveSlashesString (string sText)
			{

				// This replaces a single slash with empty
				sText = sText.Replace("\\", "");

				return sText;
			}

        /// <summary>
        /// The seed is the low 32 bits of the current tick count, and this one generator is shared
        /// by both random helpers.
        /// </summary>
        private static System.Random myRandom = new System.Random((int)DateTime.Now.Ticks);


        public static int RandomNumber (int min, int max)
		{

			// The upper bound is exclusive, so RandomNumber(1, 6) returns 1 to 5; max must not be
			// less than min.
			return myRandom.Next(min, max);
		}

		public static string StripQuotes(string text)
			{
		                // Attempt to strip off quotes and a trailing comma
                                if (text.StartsWith("\""))
                                {
                                    // A leading quote makes the last character be cut, which is
                                    // taken to be the closing quote; any remaining quotes are then
                                    // removed and one trailing comma is dropped.
                                    text = text.Substring(0, text.Length - 1);
                                }

                                text = text.Replace("\"", "");

                                if (text.EndsWith(","))
                                {
                                    text = text.Substring(0, text.Length - 1);
                                }

				return text;
			}

		public static string ReplaceQuotes(string text)
			{
				text = text.Replace("\"", "'");
				return text;
			}

		// This sets the walk rate of a creature to either walk or run, depending on input.  0=walk, 1=run
		public static void UpdateCreatureWalkRate(NWN2CreatureBlueprint myBluePrint, int iSpeed)
		{
			// The speed is the row number in the creaturespeed table; 0 selects walk and 1 selects
			// run.
			myBluePrint.WalkRate = new OEIShared.IO.TwoDA.TwoDAReference("creaturespeed", "label", true, iSpeed);
		}

		public static string RandomString(int size)
			{
				StringBuilder builder = new StringBuilder();
				char ch;
				for (int i = 0; i < size; i++)
				{
					//26 letters in the alfabet, ascii + 65 for the capital letters
					ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * myRandom.NextDouble() + 65)));
					builder.Append(ch);

				}

				return builder.ToString();
			}



    }
}
