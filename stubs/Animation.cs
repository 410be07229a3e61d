// Stand-in for the Unity engine (not Unity): an animator that plays named states. A controller
// (a shared asset, built by the host) names the default state and, per state, a clip: its length
// and its events, which call methods by name on the scripts of the animator's object.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;

        [NonSerialized]
        string state;
        [NonSerialized]
        float clipTime;
        [NonSerialized]
        float fired = -1;
        [NonSerialized]
        int entries;
        [NonSerialized]
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        string Current
        {
            get { return state ?? runtimeAnimatorController?.defaultState; }
        }

        // The state it is already in is not restarted.
        public void Play(string stateName)
        {
            if (Current != stateName)
            {
                Enter(stateName);
            }
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(Current);
        }

        internal void Rewind()
        {
            Enter(runtimeAnimatorController?.defaultState);
        }

        void Enter(string stateName)
        {
            state = stateName;
            clipTime = 0;
            fired = -1;
            entries++;
        }

        // Fires the events that the state's time passes; without a clip the state holds.
        internal void Step(float dt)
        {
            AnimationClip clip = null;
            if (dt <= 0 || Current == null || runtimeAnimatorController?.clips.TryGetValue(Current, out clip) != true)
            {
                return;
            }
            state = Current;
            int entry = entries;
            clipTime += dt;
            for (int pass = 0; pass < 2; pass++)
            {
                foreach (AnimationEvent e in clip.events)
                {
                    if (e.time > fired && e.time <= clipTime)
                    {
                        Fire(e);
                        if (entries != entry || !isActiveAndEnabled)
                        {
                            return;
                        }
                    }
                }
                fired = clipTime;
                if (!clip.loop || clip.length <= 0 || clipTime < clip.length)
                {
                    return;
                }
                clipTime -= clip.length;
                fired = -1;
            }
        }

        void Fire(AnimationEvent e)
        {
            bool received = false;
            foreach (Component c in gameObject.components.ToArray())
            {
                MethodInfo m = c is MonoBehaviour b ? MonoBehaviour.FindMessage(b.GetType(), e.functionName) : null;
                if (m == null)
                {
                    continue;
                }
                Type p = m.GetParameters().Select(x => x.ParameterType).FirstOrDefault();
                object arg = p == typeof(float) ? e.floatParameter : p == typeof(int) ? e.intParameter : (object)e.stringParameter;
                received |= ((MonoBehaviour)c).Send(e.functionName, arg);
            }
            if (!received)
            {
                Engine.Fail("AnimationEvent " + e.functionName + " on " + gameObject.name + " has no receiver");
            }
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name)
        {
            return state == name;
        }
    }

    // Host side: an animator controller asset.
    public class RuntimeAnimatorController : Object
    {
        public string defaultState;
        public readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
    }

    public class AnimationClip : Object
    {
        public float length;
        public bool loop;
        public readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent evt)
        {
            events.Add(evt);
            events.Sort((a, b) => a.time.CompareTo(b.time));
        }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public float floatParameter;
        public int intParameter;
        public string stringParameter;
    }
}
