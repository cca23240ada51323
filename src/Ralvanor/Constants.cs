/*
 * Shared compile-time values: integer ids, enums, file and scene names, menu labels, separator
 * characters and autosave timings. Because const members are copied into the code that uses them,
 * changing a value needs every dependent script rebuilt.
 */
using AC;
using System.Collections.Generic;
using UnityEngine;
using static Variables;
namespace Ralvanor
{
    public class Constants
    {
        public const int CUTSCENE_RUNNING = 1;
        public const int SPACE_INVADER_TOTAL = 3;
        public const int DEBUG_ON = 7;
        public const int AUTOSAVE_ID = 10;
        public const int LANGUAGE_ID = 11;
        public const int DEMO_MODE = 23;
        public const int NOTES_EMPTY_TEXT = 25;
        public const int SKIP_INTRO = 30;

        public const int BUILD_SWITCH = 52;
        public const int FPS_TARGET = 90;

        /// <summary>
        /// no_LVar takes value 0, so the first real entry, IsBottaxiVisible, is 1. Inserting or
        /// reordering members shifts every later value.
        /// </summary>
        public enum LVAR_OPTIONS
        {
            no_LVar,
            IsBottaxiVisible,
            IchiroIsHere,
            JimmyIsHere,
            DonnaIsHere,
            FilledDartsDeposited,
            MenAreHere,
            RestaurantTerrace,
            AfterCutscene,
            CutsceneReadyToStart,
            DrugWasTaken,
            TaxiWasCalled,
            HouseLightsOff,
            BeekeeperBowlEated,
            BeekeeperTalkedAboutRing,
            BeekeperRingWasSeen,
            DigicodeWasSeen,
            BatteryIsCharged,
            CyborgToldAboutBattery,
            CyborgMovedToDesk,
            ScramblerWasTested,
            GlueIsReady,
            TrainCutsceneWasPlayed,
            AnnaJustLeavedTrain,
            CyborgToldAboutWhatSheWants,
            WasterlandHasBeenSeen,
            TreeRoomHasBeenSeen,
            PasswordOK,
            RemovePlantsFromWay,
            PutPlantsBack,
            ControlAIActivated,
            HeaterHasBeenSeen,
            CardSlotHasBeenSeen
        }

        /// <summary>
        /// Each member's numeric value equals the number after "s" in its name. Unset members count
        /// up from the previous explicit value: s11_restaurant is 11, s16_first_floor is 16, and
        /// s24_abashiri_wasteland is 24. A new member must keep this match.
        /// </summary>
        public enum SCENE_NAME_OPTIONS
        {
            no_scene,
            s1_flat_night,
            s2_police_entrance,
            s3_police_floor_58,
            s4_police_IT,
            s5_police_laboratory,
            s6_police_floor_57,
            s7_police_meeting,
            s8_police_lockers,
            s10_minegishi_heights = 10,
            s11_restaurant,
            s12_bathroom_restaurant,
            s15_town_hall = 15,
            s16_first_floor,
            s17_last_floor,
            s18_balconies,
            s20_first_train = 20,
            s23_abashiri = 23,
            s24_abashiri_wasteland,
            s25_abashiri_houses,
            s28_abashiri_distillery = 28,
            s29_abashiri_attic,
            s30_abashiri_seaside,
            s31_abashiri_fishroom,
            s32_abashiri_desk,
            s40_castle_view = 40,
            s41_castle_backside,
            s44_castle_plantroom = 44,
            s45_castle_treeroom,
            s46_castle_heartroom,
            s100_virtual_entrance = 100
        }

        /// <summary>
        /// no_Conversation is 0, so the default value of this enum means no conversation.
        /// </summary>
        public enum CONVERSATION_OPTIONS
        {
            no_Conversation,
            IntercomBasicQuestions,
            KarinTalk
        }

        /// <summary>
        /// Chained is set to 3, so value 2 has no member. The members after it are ChainedAndBloody
        /// 4, PrisonerAndBloody 5, PrisonerAndBandaged 6 and WithNewOutfit 7.
        /// </summary>
        public enum DRESS_OPTIONS
        {
            Normal,
            Dark,
            Chained = 3,
            ChainedAndBloody,
            PrisonerAndBloody,
            PrisonerAndBandaged,
            WithNewOutfit
        }

        /// <summary>
        /// Ground is 0, so an unset SOUND_OPTIONS value reads as Ground.
        /// </summary>
        public enum SOUND_OPTIONS
        {
            Ground,
            Carpet,
            Snow,
            Mud,
            Gravel
        }

        /// <summary>
        /// The values run from Note 0 to Memo 3.
        /// </summary>
        public enum NoteType
        {
            Note,
            Todo,
            Done,
            Memo
        }
        
        /// <summary>
        /// setItToTrue is 0, so a field of this type that is never assigned means true.
        /// </summary>
        public enum BOOLEAN_OPTIONS
        {
            setItToTrue,
            setItToFalse
        }

        /// <summary>
        /// The values run from On 0 to OffForever 3.
        /// </summary>
        public enum SwitchType
        {
            On,
            Off,
            OnForever,
            OffForever
        }
        
        /// <summary>
        /// NOTES_DIR ends with a slash, so a file name can be appended directly, as in
        /// "Notes/AnnaNotes".
        /// </summary>
        public const string NOTES_DIR = "Notes/";
        public const string NOTES_FILE = "AnnaNotes";
        public const string TODO_FILE = "AnnaTodo";
        public const string MEMO_FILE = "AnnaMemo";
        public const string DONE_NOT_A_FILE = "AnnaDone";

        /// <summary>
        /// Returns the same scene whose name SCENE_FLAT_NAME holds as a string.
        /// </summary>
        public static SCENE_NAME_OPTIONS getSceneDefault()
        {
            return SCENE_NAME_OPTIONS.s1_flat_night;
        }

        public const string SCENE_INIT_PREFIX = "s0_";
        public const string SCENE_INTRO_PREFIX = "s1_";
        public const string SCENE_PREFIX = "s";

        /// <summary>
        /// These labels contain spaces and must match the names exactly, character for character.
        /// </summary>
        public const string MENU_NOTES_ICON = "Notes Icon";
        public const string MENU_MAP_ICON = "Map Icon";
        public const string MENU_INTERCOM_ICON = "Intercom Icon";

        public enum CurrentMenuGUI
        {
            NOTES,
            INTERCOM,
            MAP
        }


        public enum Font
        {
            EuropeanPixel,
            JapanesePixel
        }

        /// <summary>
        /// The language numbers are ENGLISH 1, FRENCH 2, GERMAN 3 and SPANISH 4. The German and
        /// Spanish ones are declared further down.
        /// </summary>
        public const int ENGLISH = 1;
        public const int FRENCH = 2;

        public const string ENGLISH_LANGUAGE_LABEL = "English";
        public const string FRENCH_LANGUAGE_LABEL = "Français";

        public const string ENGLISH_LANGUAGE_SUFFIX = "EN";
        public const string FRENCH_LANGUAGE_SUFFIX = "FR";

        public const string SCENE_DEMO_INTRO_NAME = "demo_intro";
        public const string SCENE_INTRO_NAME = "s0_intro";
        public const string SCENE_FIRST_SCREEN_NAME = "s0_first_screen";

        // Save file
        public const string SAVE_FILE = "TheSundew_save";

        // Separators and prefix
        public const char VARIABLES_TYPE_PREFIX = '=';
        public const char VARIABLES_TYPE_SEPARATOR = '|';

        public const char VARIABLES_SEPARATOR = ';';
        public const char LVARS_SEPARATOR = ':';
        public const char DIRECTORY_SEPARATOR = '/';

        public const string MAP_AVAILABLE_PREFIX = "MapAvailable";
        public const string CURSOR_ENABLED_PREFIX = "CursorEnabled";
        public const string CURSOR_POINT_PREFIX = "CursorPoint";
        public const string MAP_PREFIX = "Map";
        public const string LVARS_PREFIX = "LVars";

        public enum MenuColor
        {
            White,
            DarkRed
        }

        // Variable types
        public const string LOCAL_VARIABLE = "LocalVariable";
        public const string GLOBAL_VARIABLE = "GlobalVariable";

        // Variable names
        public const string WALKING_SOUND_VARIABLE = "AnnaWalkingSound";
        public const string DRESS_VARIABLE = "AnnaAppearance";
        public const string SAVE_SLOT_INDEX = "SaveSlotIndex";

        // Action List names
        public const string ACTIONLIST_RUNNING_NAME = "Autosave_Running";
        public const string ACTIONLIST_FINISHED_NAME = "Autosave_Finished";

        /// <summary>
        /// For Spanish, the label and the suffix are the same string, "SP".
        /// </summary>
        public const string SPANISH_LANGUAGE_LABEL = "SP";
        public const string GERMAN_LANGUAGE_LABEL = "Deutsch";

        // Languages suffix
        public const string SPANISH_LANGUAGE_SUFFIX = "SP";
        public const string GERMAN_LANGUAGE_SUFFIX = "DE";
        public const int SPANISH = 4;
        public const int GERMAN = 3;
        public const float AUTOSAVE_DELAY = 5.0f;
        public const float FIRST_AUTOSAVE_DELAY = 1.0f;
        /// <summary>
        /// DISCARD_AUTOSAVE works out to 6.0, one second more than AUTOSAVE_DELAY.
        /// </summary>
        public const float DISCARD_AUTOSAVE = AUTOSAVE_DELAY + 1.0f;
        /// <summary>
        /// This is the number of seconds in a minute, for converting between the two units.
        /// </summary>
        public const float SEC_TO_MIN = 60.0f;
        public const string CONVERSATION_FILE = "conversations.csv";
        public const string SCENE_FLAT_NAME = "s1_flat_night";
        public const string NOTES_BACKGROUND_NAME = "notes-bg";
        public const string INTERCOM_BACKGROUND_NAME = "intercom-bg";
        public const string MAP_BACKGROUND_NAME = "map-bg";
    }
}
