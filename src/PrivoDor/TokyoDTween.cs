/*
 * Starts a DOTween punch-scale only when no punch started here is still running, using
 * _animateFlag as a lock that the tween's completion callback releases.
 */
using UnityEngine;
using DG.Tweening;

namespace PrivoDor
{
    public class TokyoDTween : MonoBehaviour
    {

        [HideInInspector]
        public bool _animateFlag = true;

        public void DOPunchScale(Transform objT, Vector3 punch, float duration,
                                  int vibrato, float elasticity)
        {

            if (_animateFlag)
            {
                objT.DOPunchScale(punch, duration, vibrato, elasticity).OnComplete(resetAnimation);
                _animateFlag = false;
            }

        }

        public void resetAnimation()
        {
            _animateFlag = true;
        }

    }
}
