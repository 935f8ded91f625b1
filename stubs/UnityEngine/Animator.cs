// Stand-in for the game engine: the animator, with clips whose events call the scripts by name.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public int intParameter;
        public float floatParameter;
        public string stringParameter;
    }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        // Set by the scene: the state started each time the object becomes active, and the states
        // that have a clip. A state without a clip only records its name.
        public string defaultState;
        public Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        AnimationClip clip;
        float clipTime;
        bool fresh;

        public string currentState { get; private set; }

        public void Play(string stateName) => Play(stateName, 0, 0);

        public void Play(string stateName, int layer, float normalizedTime)
        {
            currentState = stateName;
            clips.TryGetValue(stateName, out clip);
            clipTime = clip == null ? 0 : normalizedTime * clip.length;
            fresh = true;
            if (gameObject.activeInHierarchy) Engine.Print("[anim] " + name + ": " + stateName);
        }

        /// <summary>
        /// This stub switches at once and ignores the duration, unlike Unity, which blends into the
        /// new state over that time.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName);

        internal override void OnEnabled()
        {
            if (defaultState != null) Play(defaultState);
        }

        internal void Advance(float deltaTime)
        {
            if (clip == null || speed <= 0 || clipTime >= clip.length) return;
            AnimationClip playing = clip;
            float from = clipTime;
            clipTime = Mathf.Min(clip.length, clipTime + deltaTime * speed);
            bool withStart = fresh;
            fresh = false;
            foreach (AnimationEvent e in playing.events)
            {
                if (e.time < from || (e.time == from && !withStart) || e.time > clipTime) continue;
                Fire(e);
                // an event that starts another state, or hides the object, ends this clip
                if (clip != playing || !gameObject.activeInHierarchy) return;
            }
        }

        void Fire(AnimationEvent e)
        {
            bool received = false;
            foreach (Component c in gameObject.components.ToArray())
            {
                if (c is not MonoBehaviour script) continue;
                MethodInfo m = MonoBehaviour.Find(script.GetType(), e.functionName);
                if (m == null) continue;
                received = true;
                object arg = null;
                ParameterInfo[] ps = m.GetParameters();
                // A one-parameter receiver of any type but int or float gets the string parameter
                // here, unlike Unity, which can also pass an Object or the AnimationEvent itself.
                if (ps.Length == 1)
                    arg = ps[0].ParameterType == typeof(int) ? e.intParameter : ps[0].ParameterType == typeof(float) ? e.floatParameter : e.stringParameter;
                object result = m.Invoke(script, ps.Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine) script.StartCoroutine(routine);
            }
            if (!received) Engine.Print("[error] " + name + ": no receiver for the animation event " + e.functionName);
        }
    }
}
