using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base class for ComicObject or ComicPanel.
/// </summary>
[RequireComponent(typeof(Image))]
public class ComicBehaviour : MonoBehaviour
{
    #region Properties
        /// <summary>
        /// Key to control scale over time.
        /// </summary>
        [Header("Animation Properties")]
        [SerializeField]
        protected Vector2[] scaleKeys;

        /// <summary>
        /// Key to control offset over time.
        /// </summary>
        [SerializeField]
        protected Vector2[] offsetKeys;

        /// <summary>
        /// Segment duration which determines offsetKeys, scaleKeys and rotationKeys speed.
        /// </summary>
        [SerializeField]
        protected float segmentDuration;

        /// <summary>
        /// Extra delay between one segment and another.
        /// </summary>
        [SerializeField]
        protected float betweenSegmentDelay;

        /// <summary>
        /// Delay after instantiate this behaviour.
        /// </summary>
        [Header("Fade Properties")]
        [SerializeField]
        protected float startDelay;

        /// <summary>
        /// Delay between fadein and the beginning of animation segments sequence.
        /// </summary>
        [SerializeField]
        protected float afterFadeDelay;

        /// <summary>
        /// Delay between animation sequence and fadeout.
        /// </summary>
        [SerializeField]
        protected float afterSequenceDelay;

        /// <summary>
        /// Time spent on fade in animation.
        /// </summary>
        [SerializeField]
        protected float fadeInDuration;

        /// <summary>
        /// Time spent on fade out animation.
        /// </summary>
        [SerializeField]
        protected float fadeOutDuration;

        /// <summary>
        /// The fade in initial opacity level. 0 is transparent, 1 is opaque.
        /// </summary>
        public float fadeInInitValue;

        /// <summary>
        /// The fade in target opacity level. 0 is transparent, 1 is opaque.
        /// </summary>
        public float fadeInTargetValue;

        /// <summary>
        /// The fade out initial opacity level. 0 is transparent, 1 is opaque.
        /// </summary>
        public float fadeOutInitValue;

        /// <summary>
        /// The fade out target opacity level. 0 is transparent, 1 is opaque.
        /// </summary>
        public float fadeOutTargetValue;

        internal float minLimit = 0;
        internal float maxLimit = 1;

        /// <summary>
        /// Reference to the attached Image.
        /// </summary>
        protected Image image;

        /// <summary>
        /// The material asigned to refference image material.
        /// </summary>
        [SerializeField]
        protected Material material;
        #endregion

    #region Monobehaviour
        /// <summary>
        /// Get references.
        /// </summary>
        protected virtual void Awake()
        {
            image = GetComponent<Image>();
        }
        #endregion

    #region Protected methods
        /// <summary>
        /// Runs a sequence for a Vector2 given the keys list, a duration and a callback action.
        /// </summary>
        /// <returns></returns>
        /// <param name="keys">Keys.</param>
        /// <param name="callback">The callback action to execute in every frame.</param>
        protected System.Collections.IEnumerator RunSequenceCorrutine(Vector2[] keys, float time, System.Action<Vector2> callback)
        {
            float t = 0f;
            int i = 0;
            float keyTime = time;
            Vector2 result = keys[i];
            while (i < keys.Length - 1)
            {
                do
                {
                    t += Time.deltaTime / time;
                    result = Vector2.Lerp(keys[i], keys[i + 1], t);

                    callback(result);
                    yield return null;
                } while (t < 1.0f);
                t -= 1;
                OnNext(1, ref i, keys.Length);
                yield return new WaitForSeconds(betweenSegmentDelay);
            }
            callback(result);

        }

        /// <summary>
        /// Runs a sequence for a Vector3 given the keys list, a duration and a callback action.
        /// </summary>
        /// <returns></returns>
        /// <param name="keys">Keys.</param>
        /// <param name="callback">The callback action to execute in every frame.</param>
        protected System.Collections.IEnumerator RunSequenceCorrutine(Vector3[] keys, float time, System.Action<Vector3> callback)
        {
            float t = 0f;
            int i = 0;
            float keyTime = time;
            Vector3 result = keys[i];
            while (i < keys.Length - 1)
            {
                do
                {

                    t += Time.deltaTime / time;
                    result = Vector3.Lerp(keys[i], keys[i + 1], t);

                    callback(result);
                    yield return null;
                } while (t < 1.0f);
                t -= 1;
                OnNext(1, ref i, keys.Length);
                yield return new WaitForSeconds(betweenSegmentDelay);
            }
            callback(result);

        }


        /// <summary>
        /// Runs a fade sequence given an start value, a target value, a duration and a callback action to execute every frame.
        /// </summary>
        /// <returns>The corrutine.</returns>
        /// <param name="origin">The initial fade value.</param>
        /// <param name="target">The target fade value.</param>
        /// <param name="duration">Estimated duration.</param>
        /// <param name="callback">The callback action to execute in every frame.</param>
        protected System.Collections.IEnumerator FadeCorrutine(float origin, float target, float duration, System.Action<float> callback)
        {
            float t = 0;
            do
            {
                t += Time.deltaTime / duration;
                float result = Mathf.Lerp(origin, target, t);

                callback(result);
                yield return null;
            } while (t < 1.0f);

            float result2 = target;

            if (this.GetType() == typeof(ComicPanel)) print("End Segment");

            callback(result2);

        }

        /// <summary>
        /// Callback for every segment of a RunSequenceCorrutine.
        /// It sets the next keys index to shift value relative to its current one.
        /// </summary>
        /// <param name="shift">Num of indexes to shift from current one. default 1.</param>
        /// <param name="index">Reference to keys active index.</param>
        /// <param name="length">Length of keys array.</param>
        protected void OnNext(int shift, ref int index, int length)
        {
            index = index + (shift + length);
            index %= length;
        }
        #endregion
}
