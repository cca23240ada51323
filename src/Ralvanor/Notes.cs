using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using RotaryHeart.Lib.SerializableDictionary;
using AC;


namespace Ralvanor
{
    /// <summary>
    /// Manages the Notes via a grid system, according to the saved values of the notes that Anna has
    /// </summary>
    public class Notes : MonoBehaviour
    {
        /// <summary>
        /// Column titles are fixed and not translated, unlike the body text.
        /// </summary>
        private const string MEMO_TITLE = "MEMO";
        private const string TODO_TITLE = "TODO";
        
        private TextReader quotes;
        private string textFromFile;
        
        /// <summary>
        /// Never assigned; getFileContent reads only the per-language arrays.
        /// </summary>
        private static TextAsset[] textAsset;
        private static TextAsset[] textAsset_FR;
        private static TextAsset[] textAsset_EN;
        private static TextAsset[] textAsset_DE;

        /// <summary>
        /// Array slots inside each per-language TextAsset array; arrays are sized 3 to hold them.
        /// </summary>
        private const int NOTE = 0;
        private const int TODO = 1;
        private const int MEMO = 2;

        /// Display the titles of each column
        private static void writeTitles()
        { 
            showTitle(TODO_TITLE, "TodoTitle");
            showTitle(MEMO_TITLE, "MemoTitle");
        }

        /// Displays the information regarding the notes
        public static void showNotes()
        {
            writeTitles();
            setVisible(true);
            showBodyText(Constants.NoteType.Note, "NotesText");
            showBodyText(Constants.NoteType.Todo, "TodoText");
            showBodyText(Constants.NoteType.Memo, "MemoText");

            HotspotManager.enableHotspot("notes-bg", true);
        }

        /// Writes in the textbox associated with the current column
        /// @params the type of note
        /// @params the name of the textbox
        private static void showBodyText(Constants.NoteType type, string textObjectName)
        {
            string text = getTextToShow(type);
            GameObject to = GameObject.Find(textObjectName);
            
            if (to != null)
            {
                to.GetComponent<Text>().text = text;
            }
        }

        /// Writes the title in the textbox
        /// @params the text to display
        /// @params the name of the textbox
        private static void showTitle(string titleToShow, string textObjectName)
        {
            GameObject to = GameObject.Find(textObjectName);

            if (to != null)
            {
                to.GetComponent<Text>().text = titleToShow;
            }
        }

        /// Hide every notes
        public static void hideNotes()
        {
            setVisible(false);
            HotspotManager.enableHotspot("notes-bg", false);
        }
        
        /// Set the visibility of each textboxes
        /// @params simple visibility
        private static void setVisible(bool isVisible)
        {
            // Includes NotesTitle, which writeTitles never fills.
            string[] textBoxList =
            {
                "NotesTitle", "NotesText", "TodoTitle", "TodoText", "MemoTitle", "MemoText",
            };

            foreach (string to in textBoxList)
            {
                GameObject el = GameObject.Find(to);
                if (el != null) el.GetComponent<Text>().enabled = isVisible;
            }
        }

        /// Retrieve every text to display from the text files
        /// @params type of note
        /// @return Text found in the file to push in the textbox
        private static string getTextToShow(Constants.NoteType type)
        {
            // Recup la liste des element disponibles
            List<Hashtable> reminderList = getListOfAvailableReminders(type);
            // Ordonner les éléments
            if (type == Constants.NoteType.Note)
            {
                reminderList = sortList(reminderList);
            }
            // Afficher les elements
            string textToShow = "";
            int k = 0;
            foreach(Hashtable h in reminderList)
            {
                if (h != null)
                {
                    textToShow += getCheckBox(h);
                    if (type == Constants.NoteType.Memo)
                    {
                        textToShow += ("•  ");
                    }

                    string[] sentenceArray = h["text"].ToString().Split('#');

                    k = 0;
                    foreach (string s in sentenceArray)
                    {
                        if ((type == Constants.NoteType.Todo || type == Constants.NoteType.Memo) && k > 0)
                        {
                            textToShow += ("    ");
                            if (type == Constants.NoteType.Todo)
                            {
                                textToShow += (" ");
                            }
                        }
                        textToShow += (s + "\r\n");
                        k++;
                    }

                    if (type == Constants.NoteType.Note)
                    {
                        textToShow += ("\r\n");
                    }
                }
            }
            // An empty result means nothing was available, so the localized empty-notebook message
            // is shown instead.
            if (textToShow == "")
            {
                return getEmptyText();
            }
            else
            {
                return textToShow;
            }
        }

        /// Sorts a given list
        /// @params list
        /// @return the sorted one
        private static List<Hashtable> sortList(List<Hashtable> listToSort)
        {
            List<Hashtable> sortedList = new List<Hashtable>();

            int current = 0;
            // int.MaxValue is the sentinel start, above any order a saved list can give.
            int min = int.MaxValue;
            bool hasData = true;
            Hashtable temp = new Hashtable();

            while(hasData)
            {
                hasData = false;

                // Find min val in listToSort
                foreach(Hashtable h in listToSort)
                {
                    if (h != null)
                    {
                        current = (int)h["order"];
                        if (current < min)
                        {
                            min = current;
                        }
                        hasData = true;
                    }
                }

                // Every entry equal to the minimum is added, but only the last one is removed, so
                // equal orders would be added again on later passes.
                foreach(Hashtable h in listToSort)
                {
                    if (h != null)
                    {
                        current = (int)h["order"];
                        if (current == min)
                        {
                            sortedList.Add(h);
                            temp = h;
                        }
                    }
                }

                // Without removing the chosen entry the loop would never end, since hasData stays
                // true.
                if (temp != null)
                {
                    listToSort.Remove(temp);
                }
                temp = null;
                min = int.MaxValue;
            }

            return sortedList;
        }

        /// Writes in the note list which element has been finished and which has not
        /// @params the line of the .txt
        /// @return the result of the test
        private static string getCheckBox(Hashtable lineInfo)
        {
            string cb = "";
            if (lineInfo["done"] != null)
            {
                if ((bool)lineInfo["done"])
                {
                    cb = "☑  ";
                }
                else
                {
                    cb = "☐  ";
                }
            }
            return cb;
        }

        /// Test if an element of the notes/todo list needs to be displayed or not (Anna has it in her notebook)
        /// @params type of note
        /// @params id of the current note
        /// @return -1 if the note doesn't have to be displayed, otherwise its position in the saved list
        private static int isAvailable(Constants.NoteType type, string idToCheck)
        {
            // The returned index is the note's position in the saved list, used as its display
            // order.
            List<int> tmpList = Variables.getReminderList(type);
        
            int result = -1;
        
            if (tmpList != null)
            {
                int idConverted;
                // Non-numeric ids, such as from malformed lines, are never available.
                bool canConvert = int.TryParse(idToCheck, out idConverted);
                if (canConvert && tmpList.Contains(idConverted))
                {
                    return tmpList.IndexOf(idConverted);
                }
                else
                {
                    return result;
                }
            }
        
            return result;
        }

        /// @return message to Anna trying to open her empty notes
        private static string getEmptyText()
        {
            // GlobalVariables CS 025
            return GlobalVariables.GetStringValue(Constants.NOTES_EMPTY_TEXT, false, Options.GetLanguage());
        }

        /// Parse the message
        /// @params type of note
        /// @return an analysis of the given note message
        private static List<Hashtable> getListOfAvailableReminders(Constants.NoteType type)
        {
            List<Hashtable> reminderList = new List<Hashtable>();
            // Splitting on both characters with RemoveEmptyEntries handles CRLF and LF files alike
            // and drops blank lines.
            char[] newline = {'\r', '\n'};

            TextAsset textFile = getFileContent(type);
            string textFromFile = textFile.text;

            // Falls back to decoding the raw bytes when the text property comes back empty.
            if (textFromFile == "")
            {
                // Texte type "byte".
                textFromFile = System.Text.Encoding.Default.GetString(textFile.bytes);
            }

            // On recupere les chaines de caractere depuis le .txt
            // et on les split selon les chariots retour
            string[] lines = textFromFile.Split(newline, StringSplitOptions.RemoveEmptyEntries);
            int order = -1;
            char[] splitters = {';'};
            foreach (string s in lines)
            {
                // On split la chaine de caractere pour obtenir :
                // un identifiant et le message a afficher
                string[] splittedString = s.Split(splitters);

                // Lines starting with '#' are comments in the source file.
                if (s[0] != '#')
                {
                    order = isAvailable(type, splittedString[0]);

                    if (order != -1)
                    {
                    	reminderList.Add(buildReminderHashtable(splittedString[0], splittedString[1], type, order));
                    }
                }
            }

            return reminderList;
        }

        /// Formates the message of the notebook
        /// @params the number of the message
        /// @params the message itself
        /// @params the type of note
        /// @params position of the current note
        /// @return the formated message
        private static Hashtable buildReminderHashtable(string number, string text, Constants.NoteType type, int order)
        {
            Hashtable htResult = new Hashtable();
            htResult.Add("number", number);
            htResult.Add("text", text);

            if (type == Constants.NoteType.Todo)
            {
                if (isAvailable(Constants.NoteType.Done, number) != -1)
                {
                    htResult.Add("done", true);
                }
                else
                {
                    htResult.Add("done", false);
                }
            }
            htResult.Add("order", order);
   
            return htResult;
        }

        //////////////////////////LANGUAGE MANAGEMENT////////////////////////////////////

        /// Loads the note files for every language
        public static void LoadResources()
        {
            textAsset_FR = new TextAsset[3];
            textAsset_EN = new TextAsset[3];
            textAsset_DE = new TextAsset[3];

            textAsset_FR[NOTE] = Resources.Load("Notes/AnnaNotes_FR") as TextAsset;
            textAsset_EN[NOTE] = Resources.Load("Notes/AnnaNotes_EN") as TextAsset;
            textAsset_DE[NOTE] = Resources.Load("Notes/AnnaNotes_DE") as TextAsset;

            textAsset_FR[TODO] = Resources.Load("Notes/AnnaTodo_FR") as TextAsset;
            textAsset_EN[TODO] = Resources.Load("Notes/AnnaTodo_EN") as TextAsset;
            textAsset_DE[TODO] = Resources.Load("Notes/AnnaTodo_DE") as TextAsset;

            textAsset_FR[MEMO] = Resources.Load("Notes/AnnaMemo_FR") as TextAsset;
            textAsset_EN[MEMO] = Resources.Load("Notes/AnnaMemo_EN") as TextAsset;
            textAsset_DE[MEMO] = Resources.Load("Notes/AnnaMemo_DE") as TextAsset;
        }
        
        /// Retrieve a full list of messages in the current language
        /// @params type of note
        /// @return the text file of that type
        private static TextAsset getFileContent(Constants.NoteType type)
        {
            // Any language other than English or Deutsch, including French, falls back to the
            // French files.
            string currentLanguage = Options.GetLanguageName();

            switch (type)
            {
                case Constants.NoteType.Note:
                    switch (currentLanguage)
                    {
                        case "English":
                            return textAsset_EN[NOTE];
                        case "Deutsch":
                            return textAsset_DE[NOTE];
                        default:
                            return textAsset_FR[NOTE];
                    }

                case Constants.NoteType.Todo:
                    switch (currentLanguage)
                    {
                        case "English":
                            return textAsset_EN[TODO];
                        case "Deutsch":
                            return textAsset_DE[TODO];
                        default:
                            return textAsset_FR[TODO];
                    }

                case Constants.NoteType.Memo:
                    switch (currentLanguage)
                    {
                        case "English":
                            return textAsset_EN[MEMO];
                        case "Deutsch":
                            return textAsset_DE[MEMO];
                        default:
                            return textAsset_FR[MEMO];
                    }
                // Other note types, such as Done, read the notes file.
                default:
                    switch (currentLanguage)
                    {
                        case "English":
                            return textAsset_EN[NOTE];
                        case "Deutsch":
                            return textAsset_DE[NOTE];
                        default:
                            return textAsset_FR[NOTE];
                    }
            }
        }

        /// Make sure that the notes can't be displayed anymore
        public static void clearNotes()
        {
            if (Variables.Notes != null)
            {
                Variables.Notes.Clear();
            }
        }

        /// Make sure that the todo can't be displayed anymore
        public static void clearTodo()
        {
            if (Variables.Todo != null)
            {
                Variables.Todo.Clear();
            }
            if (Variables.Done != null)
            {
                Variables.Done.Clear();
            }
        }

        /// Make sure that the memo can't be displayed anymore
        public static void clearMemo()
        {
            if (Variables.Memos != null)
            {
                Variables.Memos.Clear();
            }
        }

        /// Test if there is something to display in the note list
        /// @return true or false
        public static bool isEmpty()
        {
            // Done is not counted: done entries alone do not make the notebook non-empty.
            int entryCount = 0;

            if (Variables.Notes != null)
            {
                entryCount = entryCount + Variables.Notes.Count();
            }
            if (Variables.Todo != null)
            {
                entryCount = entryCount + Variables.Todo.Count();
            }
            if (Variables.Memos != null)
            {
                entryCount = entryCount + Variables.Memos.Count();
            }

            if (entryCount == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// Add a reminder if needed
        /// @params the messages to add
        /// @params the type of note
        /// @return true if new entries were added
        public static bool addReminder(string valuesToAdd, Constants.NoteType type)
        {
            List<int> oldEntry = Variables.getReminderList(type);

            // We need to ensure the number didn't appear before
            List<int> newEntries = VariableManager.getListToAdd(valuesToAdd, oldEntry);

            if (newEntries != null)
            {
                // False when every given value was already present, so nothing changed.
                if (newEntries.Count() > 0)
                {
                    Variables.addNewReminderList(newEntries, type);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// Remove reminders from the list
        /// @params the messages to remove
        /// @params the type of note
        /// @return always true
        public static bool removeReminder(string valuesToRemove, Constants.NoteType type)
        {
            List<int> oldEntry = Variables.getReminderList(type);

            if (oldEntry != null)
            {
                // Replaces the whole saved list with the reduced one; nothing happens if no list
                // exists.
                Variables.replaceReminderList(VariableManager.getListAfterRemove(valuesToRemove, oldEntry), type);
            }

            return true;
        }
    }
}
