/*
 * The constructor loads a Resources text asset and parses it with LitJson into a list of rows.
 * Subclasses decide key matching through Equals, and every lookup scans that list in order.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Config.Sheet
{
    /// <summary>
    /// 一张表：Resources 下的 json 数组，每行的键即 bean 的字段名
    /// </summary>
    public abstract class AbsExcelSheet<TBean, TKey>
    {
        protected List<TBean> listBean;

        public List<TBean> ListBean
        {
            get { return listBean; }
        }

        public AbsExcelSheet(string fileName)
        {
            TextAsset asset = Resources.Load<TextAsset>(fileName);
            // A missing asset logs an error and leaves an empty list, so GetBean then returns
            // default instead of throwing.
            if (asset == null)
            {
                Debug.LogError("sheet not found: " + fileName);
                listBean = new List<TBean>();
                return;
            }
            listBean = JsonMapper.ToObject<List<TBean>>(asset.text);
        }

        protected abstract bool Equals(TBean bean, TKey key);

        /// <summary>
        /// With duplicate keys, the first matching row wins.
        /// </summary>
        public TBean GetBean(TKey key)
        {
            for (int i = 0; i < listBean.Count; i++)
            {
                if (Equals(listBean[i], key))
                {
                    return listBean[i];
                }
            }
            return default(TBean);
        }

        public int Count()
        {
            return listBean.Count;
        }

        /// <summary>
        /// The integer Random.Range excludes its upper bound, so the index runs from 0 to Count-1.
        /// An empty list throws here.
        /// </summary>
        public TBean GetRandomBean()
        {
            return listBean[Random.Range(0, listBean.Count)];
        }
    }
}
