/*
 * Tracks which decoration profiles the player owns. Ownership is persisted in PlayerPrefs as a
 * comma-separated id string and mirrored in a static list of beans that is loaded lazily.
 * AddProfile appends to both the string and the list, IsOwned searches the list, and IsEquipped
 * checks the eight slots held by BFPlayer.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Database
{
    public class BFProfile
    {
        private const string Key_OwnedProfile = "OwnedProfile";

        /// <summary>
        /// In-memory mirror of OwnedProfile. An empty list is taken to mean not loaded yet, so Init
        /// is retried whenever the list is empty.
        /// </summary>
        private static List<ProfileBean> ownedProfileList = new List<ProfileBean>();
        
        public static string OwnedProfile
        {
            get
            {
                return PlayerPrefs.GetString(Key_OwnedProfile, string.Empty);
            }
            set
            {
			    PlayerPrefs.SetString(Key_OwnedProfile, value);
            }
        }
        

        public static void NewUser()
        {
            // Clears both stores, then grants the items currently worn, so it must run after
            // BFPlayer.NewUser has set the starting decorations.
            OwnedProfile = string.Empty;
            ownedProfileList.Clear();
            AddProfile(BFPlayer.trunck);
            AddProfile(BFPlayer.glove);
            AddProfile(BFPlayer.hair);
            AddProfile(BFPlayer.huzi_down);
            AddProfile(BFPlayer.huzi_up);
            AddProfile(BFPlayer.tattoo_arm);
            AddProfile(BFPlayer.tattoo_back);
            AddProfile(BFPlayer.tattoo_front);
        }

        public static bool IsOwned(string ID)
        {
            if (ownedProfileList.Count == 0)
                Init();
            for (int i = 0; i < ownedProfileList.Count; i++)
            {
                if (ownedProfileList[i].id == ID)
                    return true;
            }
            return false;
        }

        public static bool IsEquipped(string ID)
        {
            return (
                BFPlayer.glove == ID ||
                BFPlayer.hair == ID ||
                BFPlayer.huzi_down == ID ||
                BFPlayer.huzi_up == ID ||
                BFPlayer.tattoo_arm == ID ||
                BFPlayer.tattoo_back == ID ||
                BFPlayer.tattoo_front == ID ||
                BFPlayer.trunck == ID
                );
        }

        public static void AddProfile(string id)
        {
            ProfileBean bean = SdConfig.Instance.shProfile.GetBean(id);
            if (bean != null) AddProfile(bean);
        }

        public static void AddProfile(ProfileBean bean)
        {
            if (ownedProfileList.Count == 0)
                Init();
            // The comma is left out only when the list is empty. For example, adding Glove_02 to
            // Glove_01 gives Glove_01,Glove_02. No check for an existing id is made here.
            OwnedProfile += (ownedProfileList.Count == 0 ? string.Empty : ",") + bean.id;
            ownedProfileList.Add(bean);
        }

        public static void Init()
        {
            if (ownedProfileList.Count != 0)
                return;
            if (OwnedProfile == string.Empty)
                return;
            // Ids with no bean in the profile sheet are left out of the list but stay in the saved
            // string.
            ownedProfileList.Clear();
            string[] ids = OwnedProfile.Split(new char[]{','});
            for (int i = 0; i < ids.Length; i++)
            {
                var bean = SdConfig.Instance.shProfile.GetBean(ids[i]);
                if (bean != null) ownedProfileList.Add(bean);
            }
        }
    }
}
