/*
 * Plain serializable data holder for one frame: its type, an animation parameter, a move-target
 * Transform and a callback.
 */
using System;
using UnityEngine;
using playerTemplate;

namespace Brinenor.util.film
{
    [Serializable]
    public class FilmFrame
    {
        public FrameType type;


        //动画
        public string animParm;

        //移动
        public Transform moveDestination;

        //回调
        public EventDelegate.Callback callBack;


    }
}
