/*
 * Loads the profile sheet and sorts its rows into per-part lists by each row's part string, so
 * callers can draw random IDs per cosmetic slot or count which parts are currently affordable. The
 * constructor does all the bucketing once, after the base class has filled listBean, and the lists
 * are not rebuilt afterwards. Mustache and tattoo rows land in both a combined list and a per-side
 * list, so the combined lists are supersets of their sub-lists.
 */
using System.Collections.Generic;
using Config.JsonConfig;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Database{
    using Config.Sheet;
    using player;
    using jalriNor.Unity;

    public class ShProfile : AbsExcelSheet<ProfileBean, string>
    {
        /// <summary>
        /// Public lists filled only by the constructor; a row whose part matches no case below is
        /// left out of all of them.
        /// </summary>
        public List<ProfileBean> trunks = new List<ProfileBean>();
        public List<ProfileBean> gloves = new List<ProfileBean>();
        public List<ProfileBean> hairs = new List<ProfileBean>();
        public List<ProfileBean> mustaches = new List<ProfileBean>();
        public List<ProfileBean> tattoos = new List<ProfileBean>();
        public List<ProfileBean> huziUp = new List<ProfileBean>();
        public List<ProfileBean> huziDown = new List<ProfileBean>();
        public List<ProfileBean> tattoBack = new List<ProfileBean>();
        public List<ProfileBean> tattoFront = new List<ProfileBean>();
        public List<ProfileBean> tattooArm = new List<ProfileBean>();

        public ShProfile(string fileName) : base(fileName)
        {
            for (int i = 0; i < listBean.Count; i++)
            {
                var profile = listBean[i];
                // Part matching is exact and case-sensitive, so "hair" would fall through and be
                // ignored.
                switch (profile.part)
                {
                    case"Hair":
                        hairs.Add(profile);
                        break;
                    case "Glove":
                        gloves.Add(profile);
                        break;
                    case "Trunks":
                        trunks.Add(profile);
                        break;
                    case "Huzi_down":
                        // Both mustache sides go into mustaches as well as their own list.
                        mustaches.Add(profile);
                        huziDown.Add(profile);
                        break;
                    case "Huzi_up":
                        mustaches.Add(profile);
                        huziUp.Add(profile);
                        break;
                    case "Tattoo_arm":
                        // Every tattoo position also goes into the shared tattoos list.
                        tattoos.Add(profile);
                        tattooArm.Add(profile);
                        break;
                    case "Tattoo_front":
                        tattoos.Add(profile);
                        tattoFront.Add(profile);
                        break;
                    case "Tattoo_back":
                        tattoos.Add(profile);
                        tattoBack.Add(profile);
                        break;
                }
            }

            // Ascending by sort, e.g. sort 3 and 1 give 1 then 3. Only the five combined lists are
            // sorted; huziUp, huziDown and the three tattoo sub-lists keep listBean order.
            // List.Sort is not stable, so rows with equal sort may swap.
            System.Comparison<ProfileBean> Sorter = (ProfileBean l, ProfileBean r) => { return l.sort - r.sort; };
            gloves.Sort(Sorter);
            hairs.Sort(Sorter);
            trunks.Sort(Sorter);
            mustaches.Sort(Sorter);
            tattoos.Sort(Sorter);
        }

        protected override bool Equals(ProfileBean bean, string key)
        {
            // Id lookup ignores case, so "Hair_01" matches key "hair_01".
            return bean.id.ToLower() == key.ToLower();
        }

        /// <summary>
        /// Counts distinct part values among rows not yet owned whose price is at most the current
        /// silver. Example: silver 100, unowned Hair rows at 50 and 80 and a Glove at 200 give the
        /// set {Hair}, so 1. Huzi_up and Huzi_down count as separate parts.
        /// </summary>
        public int NumAffordProfileType()
        {
            HashSet<string> set = new HashSet<string>();
            for (int i = 0; i < listBean.Count; i++) {
                var bean = listBean[i];
                if (BFProfile.IsOwned(bean.id)) {
                    continue;
                }
                if(BFWealth.Silver >= bean.price) {
                    set.Add(bean.part);
                }
            }
            return set.Count;
        }

        public string GetRandomTrunk()
        {
            return GetRandomID(trunks);
        }

        public string GetRandomGlove()
        {
            return GetRandomID(gloves);
        }

        public string GetRandomHair()
        {
            return GetRandomID(hairs);
        }

        public string GetRandomHuziUp()
        {
            return GetRandomID(huziUp);
        }

        public string GetRandomHuziDown()
        {
            return GetRandomID(huziDown);
        }

        public string GetRandomTattooFront()
        {
            return GetRandomID(tattoFront);
        }

        public string GetRandomTattooBack()
        {
            return GetRandomID(tattoBack);
        }

        public string GetRandomTattooArm()
        {
            return GetRandomID(tattooArm);
        }

        /// <summary>
        /// Unity's integer Random.Range excludes the upper bound, so the index runs 0 to Count-1;
        /// an empty list yields index 0 and indexing throws.
        /// </summary>
        string GetRandomID(List<ProfileBean> list)
        {
            return list[Random.Range(0,list.Count)].id;
        }
    }
}
