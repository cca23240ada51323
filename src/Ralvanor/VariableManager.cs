/*
 * Keeps game state as ';'-separated value lists inside strings. It parses and rebuilds those
 * lists, adds or removes values in global string variables, and diffs parsed lists against
 * existing ones. saveVariables gathers cursor and map flags, map hotspots, local-variable
 * activations and four reminder lists into one '|'-separated "Name=value" text file per slot.
 * loadVariables reads that file, clears what it refills, routes each section back by name, then
 * turns on two icon menus. Both locate the file through getFilePath, so a save and its load must
 * use the same slot string.
 */
using AC;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Ralvanor
{
	
	public static class VariableManager
	{
		#region To find vars in another list
			/// <summary>
			/// Returns the parsed values not already in existingList, or null when none remain:
			/// "3;5;7" against [5] gives [3, 7], while "5" against [5] gives null.
			/// </summary>
			public static List<int> getListToAdd(string valuesToAdd, List<int> existingList)
			{
				List<int> listOfIntegersToAdd = manageList(valuesToAdd, existingList, true);
				if( (listOfIntegersToAdd != null ) )
				{
					if(listOfIntegersToAdd.Count > 0)
					{
						return listOfIntegersToAdd;
					}
					return null;
				}
				return null;
			}
			public static List<string> getListToAdd(string valuesToAdd, List<string> existingList)
			{
				List<string> listOfStringsToAdd = manageList(valuesToAdd, existingList, true);
				if( (listOfStringsToAdd != null ) )
				{
					if(listOfStringsToAdd.Count > 0)
					{
						return listOfStringsToAdd;
					}
					return null;
				}
				return null;
			}
		#endregion
		
		#region To get vars to remove in another list
			/// <summary>
			/// Returns existingList without the parsed values, or null when nothing is left: "5"
			/// against [3, 5, 7] gives [3, 7].
			/// </summary>
			public static List<int> getListAfterRemove(string valuesToRemove, List<int> existingList)
			{
				List<int> listOfIntegersLeft = manageList(valuesToRemove, existingList, false);
				if( (listOfIntegersLeft != null ) )
				{
					if(listOfIntegersLeft.Count > 0)
					{
						return listOfIntegersLeft;
					}
					return null;
				}
				return null;
			}
			public static List<string> getListAfterRemove(string valuesToRemove, List<string> existingList)
			{
				List<string> listOfStringsLeft = manageList(valuesToRemove, existingList, false);
				if( (listOfStringsLeft != null ) )
				{
					if(listOfStringsLeft.Count > 0)
					{
						return listOfStringsLeft;
					}
					return null;
				}
				return null;
			}
			/// <summary>
			/// With isToAdd, the parsed string is checked against existingList; without it the
			/// roles swap, and existingList is checked against the parsed values. A null exclusion
			/// list keeps every checked value.
			/// </summary>
			public static List<int> manageList(string valuesToManage, List<int> existingList, bool isToAdd)
			{
				List<int> listOfIntegersToCheck = new List<int>();
				List<int> listOfIntegersToLeaveOut = new List<int>();
				List<int> listOfIntegersToReturn = new List<int>();
				
				if(isToAdd)
				{
					// An empty string gives null from getListOfInteger: nothing to add.
					listOfIntegersToCheck = getListOfInteger(valuesToManage) ?? new List<int>();
					listOfIntegersToLeaveOut = existingList;
				}
				else
				{
					listOfIntegersToCheck = existingList;
					// An empty valuesToManage parses to null, so removal keeps all of
					// existingList.
					listOfIntegersToLeaveOut = getListOfInteger(valuesToManage);
				}
				
				if (listOfIntegersToLeaveOut != null) 
				{
					foreach (int varId in listOfIntegersToCheck)
					{
						if (!listOfIntegersToLeaveOut.Contains (varId)) 
						{
							listOfIntegersToReturn.Add (varId);
						}
					}
				}
				else 
				{
					foreach (int varId in listOfIntegersToCheck)
					{
						listOfIntegersToReturn.Add (varId);
					}
				}
				// An empty result comes back as null, so callers test for null rather than for
				// Count.
				if( listOfIntegersToReturn != null)
				{
					if(listOfIntegersToReturn.Count > 0)
					{
						return listOfIntegersToReturn;
					}
					return null;
				}
				return null;
			}
			
			/// <summary>
			/// Same logic as the int overload for string entries. Contains here compares
			/// case-sensitively, unlike concatNewValues and removeValues.
			/// </summary>
			public static List<string> manageList(string valuesToManage, List<string> existingList, bool isToAdd)
			{
				List<string> listOfStringsToCheck = new List<string>();
				List<string> listOfStringsToLeaveOut = new List<string>();
				List<string> listOfStringsToReturn = new List<string>();
				
				if(isToAdd)
				{
					listOfStringsToCheck = getList(valuesToManage) ?? new List<string>();
					listOfStringsToLeaveOut = existingList;
				}
				else
				{
					listOfStringsToCheck = existingList;
					listOfStringsToLeaveOut = getList(valuesToManage);
				}
				
				foreach(string varId in listOfStringsToCheck)
				{
					if(listOfStringsToLeaveOut == null || !listOfStringsToLeaveOut.Contains(varId))
					{
						listOfStringsToReturn.Add(varId);
					}
				}

				if( listOfStringsToReturn != null)
				{
					if(listOfStringsToReturn.Count > 0)
					{
						return listOfStringsToReturn;
					}
					return null;
				}
				return null;
			}
		#endregion
		
		/// <summary>
		/// Appends each value not already stored, compared ignoring case. It returns true only when
		/// something was appended or the variable held no entries. With "a;b" stored, adding "B;c"
		/// stores "a;b;c" and returns true; an empty valuesToAdd returns false and writes nothing.
		/// </summary>
		public static bool addValuesToGlobalVariable(int globalVariableID, string valuesToAdd)
		{
			bool validValuesAreConcatened = false;
			if(valuesToAdd != "")
			{
				string fusedValues = "";
				string allVariables = GlobalVariables.GetStringValue(globalVariableID);
				
				List<string> listOfValuesToAdd = VariableManager.getList(valuesToAdd);
				List<string> availableValuesList = VariableManager.getAvailableValues(globalVariableID);
				// A stored value with no text parses to null, so valuesToAdd is then stored
				// verbatim.
				if( (availableValuesList != null ) )
				{
					string concatenationToReturn = VariableManager.concatNewValues(availableValuesList, listOfValuesToAdd);
					
					// The variable is rewritten even when nothing new was appended, with unchanged
					// text.
					if(concatenationToReturn != "")
					{
						validValuesAreConcatened = true;
					}
					fusedValues = allVariables+concatenationToReturn;
				}
				else
				{
					fusedValues = valuesToAdd;
					validValuesAreConcatened = true;
				}
				
				GlobalVariables.SetStringValue(globalVariableID, fusedValues);
			}
			
			if(validValuesAreConcatened == true)
			{
				return true;
			}
			return false;
		}
		
		private static List<string> getAvailableValues(int globalVariableID)
		{
			return VariableManager.getList(GlobalVariables.GetStringValue(globalVariableID));
		}
		
		private static string concatNewValues(List<string> availableValuesList, List<string> listOfValues)
		{
			string stringToReturn = "";
			foreach(string value in listOfValues)
			{
				if(!availableValuesList.Contains(value, System.StringComparer.OrdinalIgnoreCase))
				{
					// Each new value gets a leading ';' so it can be appended directly to the
					// stored string.
					stringToReturn = stringToReturn+";"+value;
				}
			}
			return stringToReturn;
		}
		
		/// <summary>
		/// Rewrites the variable with the kept values rejoined by ';', so empty entries as in
		/// "a;;b" are dropped and an empty stored value becomes "".
		/// </summary>
		public static void removeValuesFromGlobalVariable(int globalVariableID, string valuesToRemove)
		{
			List<string> listOfValuesToDelete = VariableManager.getList(valuesToRemove);
			string fusedValues = VariableManager.removeValues(VariableManager.getAvailableValues(globalVariableID), listOfValuesToDelete);
					
			GlobalVariables.SetStringValue(globalVariableID, fusedValues);
		}
		
		private static string removeValues(List<string> availableValuesList, List<string> listOfValues)
		{
			string stringToReturn = "";
			if (availableValuesList != null)
			{
				foreach(string value in availableValuesList)
				{
					// Matching ignores case: removing "A" from "a;b" leaves "b".
					if(listOfValues == null || !listOfValues.Contains(value, System.StringComparer.OrdinalIgnoreCase))
					{
						stringToReturn = stringToReturn+value+";";
					}
				}				
				// Drops the ';' added after the last kept value.
				if(stringToReturn != "")
					stringToReturn = stringToReturn.Substring (0, stringToReturn.Length - 1);
			}
			
			return stringToReturn;
		}
		
		/// <summary>
		/// Splits on ';' and drops empty entries, so "a;;b;" gives [a, b]; an empty string returns
		/// null rather than an empty list.
		/// </summary>
		public static List<string> getList(string variablesList)
		{
			if(variablesList != "")
			{
				string[] separators = {";"};
				string[] valuesTable = variablesList.Split(separators, System.StringSplitOptions.RemoveEmptyEntries);
				List<string> valuesList = new List<string>();
				for(int i=0; i<valuesTable.Length; i++)
				{
					if(valuesTable[i] != "")
					{
						valuesList.Add(valuesTable[i]);
					}
				}
				
				return valuesList;
			}
			return null;
		}
		
		/// <summary>
		/// Same split as getList, but each entry goes through int.Parse, which throws
		/// FormatException on a non-numeric entry.
		/// </summary>
		public static List<int> getListOfInteger(string variablesList)
		{
			if(variablesList != "")
			{
				string[] separators = {";"};
				string[] valuesTable = variablesList.Split(separators, System.StringSplitOptions.RemoveEmptyEntries);
				List<int> valuesList = new List<int>();
				for(int i=0; i<valuesTable.Length; i++)
				{
					if(valuesTable[i] != "")
					{
						valuesList.Add(int.Parse(valuesTable[i]));
					}
				}
				
				return valuesList;
			}
			return null;
		}
		
		///Get the id of a given var name
		public static int getGVarID(string GVarName, string type)
		{
			List<GVar> gvarList = new List<GVar>();
			
			if(type == "GlobalVariable"){
				gvarList = GlobalVariables.GetAllVars();
			} else {
				gvarList = LocalVariables.GetAllVars();
			}
			
			
			
			
			// Returns the id of the last variable whose label matches, or 0 when none does. Any
			// type other than "GlobalVariable" searches the local variables.
			int idInVariable = 0;
			
			foreach (GVar gvar in gvarList)
			{
				if(gvar.label == GVarName)
				{
					idInVariable = gvar.id;
				}
			}
			return idInVariable;
			
		}
		
		public static void saveVariables(string runningSave = "0")
		{
			Debug.Log("Save on FILESAVE number: "+runningSave);
			string buildString = "";
			string buildLVars = VariableManager.buildLVars();
			string buildMap = VariableManager.buildString(Variables.getMapHotspots());
			string buildNotes = VariableManager.buildReminderString(Constants.NoteType.Note);
			string buildTodos = VariableManager.buildReminderString(Constants.NoteType.Todo);
			string buildDones = VariableManager.buildReminderString(Constants.NoteType.Done);
			string buildMemos = VariableManager.buildReminderString(Constants.NoteType.Memo);
			bool buildCursorEnabled = Variables.getCursor();
			bool buildCursorPoint = Variables.getCursorPoint();
			bool buildMapAvailable = Variables.getMapAvailable();
			
			// bool.ToString writes "True" or "False"; loadVariables lowercases before comparing,
			// so the case does not matter.
			buildString = buildString+"CursorEnabled="+buildCursorEnabled.ToString()+"|";
			buildString = buildString+"CursorPoint="+buildCursorPoint.ToString()+"|";
			buildString = buildString+"MapAvailable="+buildMapAvailable.ToString()+"|";
			
			// Empty sections are omitted, giving for example
			// "CursorEnabled=True|CursorPoint=False|MapAvailable=True|Map=a;b|Note=1;2|".
			if(buildMap != "") buildString = buildString+"Map="+buildMap+"|";
			
			if(buildLVars != "") buildString = buildString+"LVars="+buildLVars+"|";
			
			if(buildNotes != "")
			{
				// Section keys are the NoteType names, so loadVariables recognises them with
				// Enum.IsDefined.
				buildString = buildString+Constants.NoteType.Note.ToString()+"=";
				buildString = buildString+buildNotes+"|";
			}
			if(buildTodos != "")
			{
				buildString = buildString+Constants.NoteType.Todo.ToString()+"=";
				buildString = buildString+buildTodos+"|";
			}
			if(buildDones != "")
			{
				buildString = buildString+Constants.NoteType.Done.ToString()+"=";
				buildString = buildString+buildDones+"|";
			}
			if(buildMemos != "")
			{
				buildString = buildString+Constants.NoteType.Memo.ToString()+"=";
				buildString = buildString+buildMemos+"|";
			}

			// The slot's file is replaced whole on each save.
			File.WriteAllText(getFilePath(runningSave), buildString);
		}
		
		private static string buildReminderString(Constants.NoteType type)
		{
			return VariableManager.buildString(Variables.getReminderList(type));
		}
		
		/// <summary>
		/// Joins entries with ';' and trims the final separator: [1, 2] gives "1;2", while null or
		/// empty gives "".
		/// </summary>
		private static string buildString(List<int> list)
		{
			string stringToReturn = "";
			if(list != null)
			{
				foreach(int listValue in list)
				{
					stringToReturn = stringToReturn+listValue.ToString()+";";
				}
			}					
			
			if(stringToReturn.Length >0)
				stringToReturn = stringToReturn.Substring (0, stringToReturn.Length - 1);
			
			return stringToReturn;
		}
		
		private static string buildString(List<string> list)
		{
			string stringToReturn = "";
			if(list != null)
			{
				foreach(string listValue in list)
				{
					stringToReturn = stringToReturn+listValue.ToString()+";";
				}
			}					
			
			if(stringToReturn.Length >0)
				stringToReturn = stringToReturn.Substring (0, stringToReturn.Length - 1);
			
			return stringToReturn;
		}
		
		private static string buildLVars()
		{
			string stringToReturn = "";
			// Each activation is written as name:scene:value, and activations are joined by ';'.
			// loadVariables splits on these same characters, so the three values must not contain
			// ':', ';' or '|'.
			foreach( System.Collections.Hashtable item in Variables.LVarToActivate )
			{
				stringToReturn = stringToReturn+item["name"].ToString()+":";
				stringToReturn = stringToReturn+item["scene"].ToString()+":";
				stringToReturn = stringToReturn+item["value"].ToString()+";";
			}
			
			if(stringToReturn.Length >0)
				stringToReturn = stringToReturn.Substring (0, stringToReturn.Length - 1);
			
			return stringToReturn;
		}
		
		public static void loadVariables(string runningSave = "0")
		{
			Debug.Log("Load from FILESAVE number: "+runningSave);
			string variablesString = string.Empty;
			// A missing file leaves the string empty, so nothing below runs and the current state
			// is kept.
			if (File.Exists(getFilePath(runningSave)))
			{
				variablesString = File.ReadAllText(getFilePath(runningSave));
			}
			
			Debug.Log("VariableManager::loadVariables > variablesString = "+variablesString);
			
			if(variablesString != null && !variablesString.Equals(string.Empty))
			{
				string currentVar = "";
				int posEqual = 0;
				int posEqualPlusOne=0;
				Constants.NoteType noteType;
				string varName = "";
				
				if(variablesString != "")
				{
					// Empty sections are left out of the file, so the lists they fill start empty.
					Variables.setMapHotspots(null);
					Variables.LVarToActivate.Clear();
					Notes.clearNotes();
					Notes.clearTodo();
					Notes.clearMemo();
					
					// Drops the trailing '|' so splitting does not yield an empty last section.
					if(variablesString.Substring(variablesString.Length - 1) == '|'.ToString())
					{
						variablesString = variablesString.Substring(0, variablesString.Length -1);
					}
					
					foreach(string split in variablesString.Split('|'))
					{
						currentVar = split;
						
						// The key is the text before the first '='; the value is everything after
						// it, so a value may itself contain '='.
						posEqual = currentVar.IndexOf('=');
						posEqualPlusOne = posEqual +1;
						varName = currentVar.Substring(0, posEqual);
						
						// Reminder sections carry the NoteType name that saveVariables wrote, and
						// their value is parsed as integers to replace that list.
						if(System.Enum.IsDefined(typeof(Constants.NoteType), varName))
						{
							noteType = (Constants.NoteType) System.Enum.Parse( typeof(Constants.NoteType), varName );
							fillReminderVariable(currentVar.Substring(posEqualPlusOne, currentVar.Length - posEqualPlusOne), noteType);
						}
						else if(varName == "LVars")
						{
							Variables.LVarToActivate.Clear();
							foreach (string split2 in currentVar.Substring(posEqualPlusOne, currentVar.Length - posEqualPlusOne).Split(';'))
							{
								string[] contextTable = split2.Split(':');
								// Each entry must have all three ':'-separated parts.
								Variables.activateLocalVariable(contextTable[0], contextTable[1], contextTable[2]);
							}
						}
						else if(varName == "Map")
						{
							fillMap(currentVar.Substring(posEqualPlusOne, currentVar.Length - posEqualPlusOne));
						}
						else if(varName == "MapAvailable")
						{
							// MapAvailable and CursorEnabled default to true unless the value
							// reads "false"; CursorPoint below defaults to false unless it reads
							// "true".
							bool tmpMapAvailable = true;
							if(currentVar.Substring(posEqualPlusOne, currentVar.Length - posEqualPlusOne).ToLower() == "false")
								tmpMapAvailable = false;
							Variables.setMapAvailable(tmpMapAvailable);
						}
						else if(varName == "CursorEnabled")
						{
							bool tmpCursorEnabled = true;
							if( currentVar.Substring(posEqualPlusOne, currentVar.Length - posEqualPlusOne).ToLower() == "false")
								tmpCursorEnabled = false;
							Variables.setCursor(tmpCursorEnabled);
						}
						else if(varName == "CursorPoint")
						{
							bool tmpCursorPoint = false;
							if( currentVar.Substring(posEqualPlusOne, currentVar.Length - posEqualPlusOne).ToLower() == "true")
								tmpCursorPoint = true;
							Variables.setCursorPoint(tmpCursorPoint);
						}
					}
					
					// Called only once every section has been applied.
					MenuManager.turnMenuOnIfNotEmpty("Map Icon");
					MenuManager.turnMenuOnIfNotEmpty("Notes Icon");
				}
			}
		}
		
		
		private static void fillReminderVariable(string newValues, Constants.NoteType type)
		{
			Variables.replaceReminderList(VariableManager.getListOfInteger(newValues), type);
		}
		
		private static void fillMap(string newValues)
		{
			Variables.setMapHotspots(VariableManager.getList(newValues));
		}

        private static string getFilePath(string runningSave) {
            // Slot "0" maps to persistentDataPath + "/0_" followed by the fixed suffix.
            return Application.persistentDataPath + "/" + runningSave + "_TheSundew_save";
		}
	}
}
