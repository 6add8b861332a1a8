// Stand-in for the Unity engine: legacy Animation, AnimationState and AnimationCurve. Nothing is
// animated; the component keeps the clip it was told to play and a state (speed) per clip name.
// A curve evaluates between its keys with their tangents (cubic Hermite), holding the end values outside.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        internal string playing;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                // A name with no state gets a new one here, with speed 1; Unity returns null for a
                // clip the component lacks.
                if (!states.TryGetValue(name, out state))
                {
                    state = new AnimationState();
                    states[name] = state;
                }
                return state;
            }
        }

        /// <summary>
        /// This always returns true and plays nothing, even for a clip that does not exist; Unity
        /// returns false when the clip can't be played.
        /// </summary>
        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }
    }

    public class AnimationState
    {
        public float speed = 1f;
    }

    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float slope = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, slope, slope), new Keyframe(timeEnd, valueEnd, slope, slope));
        }

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    float span = b.time - a.time, s = (time - a.time) / span, s2 = s * s, s3 = s2 * s;
                    return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * a.outTangent * span
                        + (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * b.inTangent * span;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
