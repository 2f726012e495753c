/*
 * Loads every localized UI string once at startup from a language-specific XML resource and
 * exposes the strings as public fields. Awake builds the resource path from the selected language
 * and reads six sections in turn through XMLManager. Each GetAndSet method then copies its
 * section's items into fields by fixed position, so the field order must match the item order in
 * the XML. The first instance becomes the persistent singleton, and later copies destroy
 * themselves before loading anything.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zalmera
{
    public class TextManager : MonoBehaviour
    {
        //singleton
        public static TextManager Instance;
        /// <summary>
        /// EN is the only value; its lower-cased name forms the prefix of the file name.
        /// </summary>
        public enum Language
        {
            EN
        }

        /// <summary>
        /// Set in the inspector and read once in Awake, so changing it later does not reload any
        /// strings.
        /// </summary>
        public Language SelectedLanguage;
        /// <summary>
        /// Folder under a Resources directory, since the path goes to Resources.Load.
        /// </summary>
        private string folderName = "XML";
        /// <summary>
        /// Base file name, combined as folder/language_name.
        /// </summary>
        private string fileName = "get_of_my_lawn";

        //properties
        public string label_GAME_TITLE;
        /// <summary>
        /// label_GAME_TITLE above is item 0 of the labels section and this is item 1; each label
        /// field follows in declaration order up to label_TUTORIAL at 48.
        /// </summary>
        public string label_PLAY;
        public string label_SHOP;
        public string label_SETTINGS;
        public string label_SOUND;
        public string label_HOME;
        public string label_BACK;
        public string label_RESTORE_PURCHASES;
        public string label_FACEBOOK;
        public string label_GOOGLE;
        public string label_ACHIEVEMENTS;
        public string label_LEADERBOARD;

        /// <summary>
        /// Item 12 of the labels section.
        /// </summary>
        public string label_COLLECTED_COINS;

        public string label_PAUSE;

        public string label_UP_CLIP;
        public string label_BUY_AMMO;
        public string label_CURRENT_AMMO;
        public string label_UP_WEAPON;

        public string label_LOCKED;
        public string label_UP_EXPLOSIVE;
        public string label_UP_DEFENCE;

        public string label_UNLOCK_IT_FOR;
        public string label_TAB_SPECIALS;
        public string label_TAB_WEAPONS;
        public string label_TAB_EXPLOSIVES;
        public string label_TAB_DEFENCES;
        public string label_BUY_FOR;

        /// <summary>
        /// Item 27 of the labels section; the message with the same suffix comes from the messages
        /// section.
        /// </summary>
        public string label_ANNOUNCEMENT_1;

        public string label_YOUR_SCORE;
        public string label_HIGHSCORE;
        public string label_TRAGET_TAPPED;
        public string label_ACCURACY;
        public string label_TOTAL_SCORE;
        public string label_SHARE;
        public string label_RETRY;

        public string label_EXTRA_MISSES;

        public string label_LOGIN;
        public string label_INVITE;
        public string label_ALL;
        public string label_FRIENDS;
        public string label_TOP_SCORES;
        public string label_SCORE;
        public string label_CHALLENGE;

        public string label_YOUR_POSITION;
        public string label_YOUR_HIGHSCORE;

        public string label_CREDITS;
        public string label_DONT_SHOW_AGAIN;
        public string label_RATE_APP;
        public string label_TUTORIAL;		





        /// <summary>
        /// Message fields take items 0 to 18 of the messages section in declaration order.
        /// </summary>
        public string msg_SIGNIN_GOOGLE;
        public string msg_SIGNIN_FACEBOOK;

        public string msg_WINNER;
        public string msg_LOSER;
        public string msg_NOT_ENOUGH_COINS;
        public string msg_LOCKED_DESCRIPTION;
        public string msg_ANNOUNCEMENT_1;
        public string msg_EXTRA_MISSES;
        public string msg_LOGIN_FIRST;

        public string msg_INVITE;
        public string msg_CHALLENGE_FRIENDS;

        public string msg_LOGIN_TO_BE_IN_TOP;

        public string msg_RATE_APP;

        public string msg_DUMMY_TARGET_DESCRIPTION;
        public string msg_DOG_TARGET_DESCRIPTION;

        public string msg_ARE_YOU_SURE;
        public string msg_FB_LOGIN;
        public string msg_FB_LOGOUT;

        public string msg_CHECK_CONNECTION;



        /// <summary>
        /// Description fields take items 0 to 25 of the descriptions section in declaration order.
        /// </summary>
        public string description_M4A1;
        public string description_CROSSBOW;
        public string description_FLAMETHROWER;
        public string description_SHOTGUN;
        public string description_UZZI;
        public string description_GRENADE;
        public string description_TIMED_BOMB;
        public string description_MOLOTOV;
        public string description_POISON_BARREL;
        public string description_MINE;
        public string description_DOG;
        public string description_TAR;
        public string description_STUNNER;
        public string description_COINS;
        public string description_PILLS;
        public string description_BOBBA_SANITY;
        public string description_DOG_ATTACK_TIME;
        public string description_DOGTIMER;

        public string description_BOBBA;
        public string description_MILKMAN;
        public string description_POSTMAN;
        public string description_POLICEMAN;
        public string description_MONK;
        public string description_CABLEGUY;
        public string description_GRANDMA;
        public string description_CANDYGIRL;

        /// <summary>
        /// Holds the whole generics section, one entry per item, so its length follows the XML
        /// rather than a fixed count.
        /// </summary>
        public string[] generics_LIST;

        /// <summary>
        /// Items 0 to 2 of the facebook section; the invite message below is item 3.
        /// </summary>
        public string fb_FEED_LINK_NAME1;
        public string fb_FEED_LINK_CAPTION1;
        public string fb_FEED_LINK_DESCRIPTION1;

        public string fb_INVITE_MESSAGE1;

        /// <summary>
        /// Items 0 to 2 of the bundles section.
        /// </summary>
        public string bundle_ITEM_1;
        public string bundle_ITEM_2;
        public string bundle_ITEM_3;

        //init
        void Awake()
        {
            // A scene loaded again brings another copy; the one kept from the first load stays.
            if (Instance != null && Instance != this)
            {
                // Destroying the copy before any loading means only the first instance ever reads
                // the file.
                Destroy(gameObject);
                return;
            }

            // With EN selected this gives "XML/en_get_of_my_lawn", the resource path without a
            // file extension.
            string file = folderName + "/" + SelectedLanguage.ToString().ToLower() + "_" + fileName;

            // Each read returns a new list and the setters copy the strings out, so clearing a
            // list after use leaves the fields intact.
            List<string> labelItems = new List<string>();
            // The section name matches an element at any depth, and its item descendants come back
            // in document order.
            labelItems = XMLManager.ReadFromResources(file, "labels");
            GetAndSetLabels(labelItems);
            labelItems.Clear();

            labelItems = XMLManager.ReadFromResources(file, "messages");
            GetAndSetMessages(labelItems);
            labelItems.Clear();

            labelItems = XMLManager.ReadFromResources(file, "descriptions");
            GetAndSetDescriptions(labelItems);
            labelItems.Clear();

            labelItems = XMLManager.ReadFromResources(file, "generics");
            GetAndSetGenerics(labelItems);
            labelItems.Clear();

            labelItems = XMLManager.ReadFromResources(file, "bundles");
            GetAndSetBundles(labelItems);
            labelItems.Clear();

            labelItems = XMLManager.ReadFromResources(file, "facebook");
            GetAndSetFacebook(labelItems);
            labelItems.Clear();

            // Instance is assigned only after all six sections load, so an exception from any read
            // or setter leaves it unset and this object not persistent.
            Instance = this;
            // Kept across scene loads so later scenes reach the same strings through Instance.
            DontDestroyOnLoad(gameObject);
        }

        // privata
        private void GetAndSetLabels(List<string> items)
        {
            // A labels section with fewer than 49 items throws ArgumentOutOfRangeException at the
            // first missing index; extra items are ignored.
            label_GAME_TITLE = items[0];
            label_PLAY = items[1];
            label_SHOP = items[2];
            label_SETTINGS = items[3];
            label_SOUND = items[4];
            label_HOME = items[5];
            label_BACK = items[6];
            label_RESTORE_PURCHASES = items[7];
            label_FACEBOOK = items[8];
            label_GOOGLE = items[9];
            label_ACHIEVEMENTS = items[10];
            label_LEADERBOARD = items[11];

            label_COLLECTED_COINS = items[12];

            label_PAUSE = items[13];

            label_UP_CLIP = items[14];
            label_BUY_AMMO = items[15];
            label_CURRENT_AMMO = items[16];
            label_UP_WEAPON = items[17];

            label_LOCKED = items[18];
            label_UP_EXPLOSIVE = items[19];
            label_UP_DEFENCE = items[20];

            label_UNLOCK_IT_FOR = items[21];
            label_TAB_SPECIALS = items[22];
            label_TAB_WEAPONS = items[23];
            label_TAB_EXPLOSIVES = items[24];
            label_TAB_DEFENCES = items[25];
            label_BUY_FOR = items[26];

            label_ANNOUNCEMENT_1 = items[27];

            label_YOUR_SCORE = items[28];
            label_HIGHSCORE = items[29];
            label_TRAGET_TAPPED = items[30];
            label_ACCURACY = items[31];
            label_TOTAL_SCORE = items[32];
            label_SHARE = items[33];
            label_RETRY = items[34];

            label_EXTRA_MISSES = items[35];

            label_LOGIN = items[36];
            label_INVITE = items[37];
            label_ALL = items[38];
            label_FRIENDS = items[39];
            label_TOP_SCORES = items[40];
            label_SCORE = items[41];
            label_CHALLENGE = items[42];

            label_YOUR_POSITION = items[43];
            label_YOUR_HIGHSCORE = items[44];

            label_CREDITS = items[45];
            label_DONT_SHOW_AGAIN = items[46];
            label_RATE_APP = items[47];
            label_TUTORIAL = items[48];			
        }

        private void GetAndSetMessages(List<string> items)
        {
            // Needs at least 19 message items; any beyond index 18 are ignored.
            msg_SIGNIN_GOOGLE = items[0];
            msg_SIGNIN_FACEBOOK = items[1];

            msg_WINNER = items[2];
            msg_LOSER = items[3];
            msg_NOT_ENOUGH_COINS = items[4];
            msg_LOCKED_DESCRIPTION = items[5];
            msg_ANNOUNCEMENT_1 = items[6];
            msg_EXTRA_MISSES = items[7];
            msg_LOGIN_FIRST = items[8];

            msg_INVITE = items[9];
            msg_CHALLENGE_FRIENDS = items[10];

            msg_LOGIN_TO_BE_IN_TOP = items[11];

            msg_RATE_APP = items[12];

            msg_DUMMY_TARGET_DESCRIPTION = items[13];
            msg_DOG_TARGET_DESCRIPTION = items[14];

            msg_ARE_YOU_SURE = items[15];
            msg_FB_LOGIN = items[16];
            msg_FB_LOGOUT = items[17];		

            msg_CHECK_CONNECTION = items[18];
        }

        private void GetAndSetDescriptions(List<string> items)
        {
            // Needs at least 26 description items; more are ignored.
            description_M4A1 = items[0];
            description_CROSSBOW = items[1];
            description_FLAMETHROWER = items[2];
            description_SHOTGUN = items[3];
            description_UZZI = items[4];
            description_GRENADE = items[5];
            description_TIMED_BOMB = items[6];
            description_MOLOTOV = items[7];
            description_POISON_BARREL = items[8];
            description_MINE = items[9];
            description_DOG = items[10];
            description_TAR = items[11];
            description_STUNNER = items[12];
            description_COINS = items[13];
            description_PILLS = items[14];

            description_BOBBA_SANITY = items[15];
            description_DOG_ATTACK_TIME = items[16];
            description_DOGTIMER = items[17];

            description_BOBBA = items[18];
            description_MILKMAN = items[19];
            description_POSTMAN = items[20];
            description_POLICEMAN = items[21];
            description_MONK = items[22];
            description_CABLEGUY = items[23];
            description_GRANDMA = items[24];
            description_CANDYGIRL = items[25];
        }

        private void GetAndSetGenerics(List<string> items)
        {
            // Sized to the item count, so an empty generics section yields an empty array instead
            // of an exception.
            generics_LIST = new string[items.Count];
            for (int i = 0; i < generics_LIST.Length; i++)
                generics_LIST[i] = items[i];
        }

        private void GetAndSetBundles(List<string> items)
        {
            // Needs at least three bundle items.
            bundle_ITEM_1 = items[0];
            bundle_ITEM_2 = items[1];
            bundle_ITEM_3 = items[2];
        }

        private void GetAndSetFacebook(List<string> items)
        {
            // Needs at least four facebook items.
            fb_FEED_LINK_NAME1 = items[0];
            fb_FEED_LINK_CAPTION1 = items[1];
            fb_FEED_LINK_DESCRIPTION1 = items[2];

            fb_INVITE_MESSAGE1 = items[3];
        }
    }
}
