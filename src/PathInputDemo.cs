/*
 * Scrubs a paused splineMove along its path with the left and right arrows by writing progress
 * straight into the tween's position. Meanwhile it sets the Animator's Speed to the move speed
 * while the object is held mid-path, and turns it round while left is held.
 */
using DG.Tweening;
using SWS;
using UnityEngine;

public class PathInputDemo : MonoBehaviour
{
    // current move progress
    public float progress;

    // owned components
    private splineMove move;
    private Animator animator;

    // amount of jump on input
    public float speedMultiplier = 10;

    void Start ()
    {
        // get components
        animator = GetComponent<Animator>();
        // Started and paused at once so move.tween exists for the Duration call in Update.
        move = GetComponent<splineMove>();

        // start move
        move.StartMove();

        // instantly pause it
        move.Pause();

        // set to starting position
        progress = 0;
    }

	void Update ()
    {
        // scale down speed
        float spdMult = speedMultiplier / 100;

        // need for edge check
        float dur = move.tween.Duration();

        // move up
        if (Input.GetKey("right"))
	    {
	        // With speedMultiplier 10 the step is deltaTime * 10 * 0.1, so holding the key for one
	        // second advances one second of the tween.
	        progress += Time.deltaTime * 10 * spdMult;
            // Clamped to the range from 0 to the tween's duration, so progress never leaves the
            // path.
            progress = Mathf.Clamp(progress, 0, dur);
            move.tween.fullPosition = progress;
        }

        // move down
	    if (Input.GetKey("left"))
	    {
	        progress -= Time.deltaTime * 10 * spdMult;
            progress = Mathf.Clamp(progress, 0, dur);
            move.tween.fullPosition = progress;
	    }

		// switch animations
        if ((Input.GetKey("right") || Input.GetKey("left")) && progress != 0 && 
            progress != dur)
        {
            // Speed is nonzero only while a key is held and progress lies strictly between 0 and
            // the duration; at either end it drops to 0.
            animator.SetFloat("Speed", move.speed);
        }
        else
        {
            animator.SetFloat("Speed", 0f);
        }
	}

    void LateUpdate()
    {
        // handle flipping
        if (Input.GetKey("left"))
        {
            // Runs after Update and adds 180 degrees of y turn on top of the rotation already set
            // this frame, for every frame left is held.
            var euler = transform.localEulerAngles;
            euler.y += 180;
            transform.localEulerAngles = euler;
        }
    }
}
