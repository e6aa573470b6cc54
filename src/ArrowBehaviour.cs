/*
 * Caches the object's Animator on Awake and forwards boolean parameter writes to it.
 */
using UnityEngine;

public class ArrowBehaviour : MonoBehaviour
{

    internal Animator animator;

    void Awake() {
        animator = GetComponent<Animator>();
    }

    public void SetBool(string key, bool value) {
        animator.SetBool(key, value);
    }
}
