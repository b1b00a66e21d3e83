// Stand-in for Unity's Animator: a clip table set by the scene (on enable / on trigger, after a duration: a message and/or a scale).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        [Serializable]
        internal class Clip
        {
            public string trigger;
            public float duration;
            public string message;
            public bool hasScale;
            public Vector3 scale;
            public bool loop;
        }

        internal class Scheduled
        {
            public Animator animator;
            public Clip clip;
            public double due;
        }

        internal static readonly List<Scheduled> scheduled = new List<Scheduled>();

        [SerializeField] List<Clip> clips = new List<Clip>();
        [NonSerialized] public string lastTrigger;

        /// <summary>
        /// AddClip has no Unity counterpart: a clip here only sets a scale or sends a message after
        /// its duration, and nothing is sampled or blended.
        /// </summary>
        public void AddClip(string trigger, float duration, string message = null, Vector3? scale = null, bool loop = false)
        {
            clips.Add(new Clip { trigger = trigger, duration = duration, message = message, hasScale = scale.HasValue, scale = scale ?? Vector3.one, loop = loop });
        }

        public void SetTrigger(string name)
        {
            lastTrigger = name;
            if (live)
            {
                Schedule(name);
            }
        }

        internal override void EngineEnable()
        {
            Schedule(null);
        }

        internal override void EngineDisable()
        {
            scheduled.RemoveAll(s => s.animator == this);
        }

        void Schedule(string trigger)
        {
            foreach (Clip clip in clips)
            {
                if (clip.trigger == trigger)
                {
                    scheduled.Add(new Scheduled { animator = this, clip = clip, due = Engine.time + clip.duration });
                }
            }
        }

        internal static void Tick()
        {
            foreach (Scheduled s in scheduled.ToList())
            {
                if (!scheduled.Contains(s) || s.due > Engine.time + 1e-6)
                {
                    continue;
                }
                if (s.clip.loop)
                {
                    s.due += Math.Max(s.clip.duration, 1.0 / 60.0);
                }
                else
                {
                    scheduled.Remove(s);
                }
                if (!s.animator.Alive)
                {
                    scheduled.Remove(s);
                    continue;
                }
                if (s.clip.hasScale)
                {
                    s.animator.transform.localScale = s.clip.scale;
                }
                if (s.clip.message != null)
                {
                    s.animator.gameObject.SendMessage(s.clip.message);
                }
            }
        }
    }
}
