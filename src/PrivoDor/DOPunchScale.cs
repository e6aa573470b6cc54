/*
 * Plays a punch-scale on this object's transform through the TokyoDTween component it requires.
 * The punch runs on demand via callDoPunchScale, or repeatedly from Start when m_beat is set.
 */
using UnityEngine;
using System.Collections;

namespace PrivoDor
{
    [RequireComponent(typeof(TokyoDTween))]
    public class DOPunchScale : MonoBehaviour
    {

        [Header("Beat Effect")]
        public bool m_beat;
        public float m_restSeconds = 1.0f;

        [Header("DO Tween Punch Scale Parameters")]
        public Vector3 _punch;
        public float _duration;
        public int _vibrato;
        public float _elasticity;

        void Start()
        {
            if (m_beat)
            {
                StartCoroutine(methodUpdateBeat());
            }
        }

        /// <summary>
        /// Fires a punch every m_restSeconds until the coroutine is stopped; a punch is skipped
        /// while the previous one is still playing.
        /// </summary>
        IEnumerator methodUpdateBeat()
        {
            while (true)
            {
                callDoPunchScale();
                yield return new WaitForSeconds(m_restSeconds);
            }
        }

        public void callDoPunchScale()
        {
            TokyoDTween tk = GetComponent<TokyoDTween>();
            tk.DOPunchScale(transform, _punch, _duration, _vibrato, _elasticity);
        }


    }
}
