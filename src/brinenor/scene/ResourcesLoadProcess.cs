/*
 * Loads one asset asynchronously from Resources as a weighted load step and passes it, together
 * with a stored position, to a callback once the load is done. Without a callback, the default
 * instantiates the asset as a GameObject and moves it to the position. Progress gives the load
 * request 70% and the completed callback the remaining 30%.
 */
using System;
using System.Collections;
using UnityEngine;

namespace brinenor.scene
{
    public class ResourcesLoadProcess : IProcess
    {
        public delegate void FinishedLoad(UnityEngine.Object asset, Vector3 position);
        private string prefabPath;
        private Vector3 position;
        private int weight;
        private ResourceRequest request = null;
        private bool isFinished = false;

        private FinishedLoad onFinishedLoad;

        public ResourcesLoadProcess(int weight, string prefabPath, Vector3 position, FinishedLoad onFinishedLoad = null)
        {
            this.prefabPath = prefabPath;
            this.position = position;
            this.weight = weight;

            // The default casts the new instance to GameObject, so the path must name a GameObject
            // prefab.
            if (onFinishedLoad == null)
            {
                this.onFinishedLoad = delegate(UnityEngine.Object asset, Vector3 pos)
                    {
                        GameObject go = UnityEngine.Object.Instantiate(asset) as GameObject;
                        go.transform.position = pos;
                    };
            }
            else
            {
                this.onFinishedLoad = onFinishedLoad;
            }
        }

        #region IProcess Members

        public IEnumerator Excec()
        {
            this.isFinished = false;
            this.request = Resources.LoadAsync(this.prefabPath);
            while (!this.request.isDone)
            {
                yield return null;
            }
            if (this.onFinishedLoad != null)
            {
                this.onFinishedLoad(this.request.asset, this.position);
            }
            else
            {
                Debug.Log("onFinished null + " + this.prefabPath);

            }
            this.isFinished = true;
            yield return null;
        }

        public float GetProgress()
        {
            // Example: a request at 0.5 that is not yet finished gives 0.35, and after the
            // callback has run the result is 0.7 + 0.3 = 1. Before Excec starts, request is null
            // and progress is 0.
            return this.request != null ? this.request.progress * 0.7f + (this.isFinished ? 0.3f : 0) : 0;
        }

        public int GetWeight()
        {
            return this.weight;
        }

        #endregion IProcess Members
    }
}
