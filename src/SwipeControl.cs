/*
 * A swipe menu helper: a value from 0 to maxValue that the player changes by dragging across the
 * mouse rectangle (one step per partWidth pixels, dragging left goes up), by the left and right
 * arrow keys, or, with clickEdgeToSwitch, by clicking near the rectangle's left or right edge.
 * smoothValue eases toward currentValue every frame, for smooth scrolling. Setup starts the value at
 * startValue; it runs by itself on Start unless skipAutoSetup is set.
 */
using UnityEngine;

public class SwipeControl : MonoBehaviour {

	public bool skipAutoSetup = false;
	public bool clickEdgeToSwitch = true;

	public int currentValue = 0;
	public int startValue = 0;
	public int partWidth = 0;
	public float smoothValue = 0f;

	private int max = 1;
	private Rect mouseRect;

	// Pixels of a press that still count as a click, share of the width that counts as an edge, and
	// how fast smoothValue follows currentValue.
	private const float clickMove = 10f;
	private const float edgeShare = 0.15f;
	private const float smoothSpeed = 8f;

	private bool pressing = false;
	private Vector3 pressPosition;
	private int pressValue;

	public int maxValue {
		get { return max; }
		set {
			max = Mathf.Max(0, value);
			currentValue = Mathf.Clamp(currentValue, 0, max);
		}
	}

	void Awake () {
		mouseRect = new Rect(0, 0, Screen.width, Screen.height);
	}

	void Start () {
		if (!skipAutoSetup)
			Setup();
	}

	public void SetMouseRect (Rect rect) {
		mouseRect = rect;
	}

	public void Setup () {
		startValue = Mathf.Clamp(startValue, 0, max);
		currentValue = startValue;
		smoothValue = currentValue;
		if (partWidth <= 0)
			partWidth = Mathf.Max(1, Mathf.RoundToInt(mouseRect.width / Mathf.Max(1, max)));
		pressing = false;
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.LeftArrow))
			currentValue = Mathf.Clamp(currentValue - 1, 0, max);
		if (Input.GetKeyDown(KeyCode.RightArrow))
			currentValue = Mathf.Clamp(currentValue + 1, 0, max);

		if (Input.GetMouseButtonDown(0) && mouseRect.Contains(Input.mousePosition)) {
			pressing = true;
			pressPosition = Input.mousePosition;
			pressValue = currentValue;
		}

		if (pressing) {
			float move = Input.mousePosition.x - pressPosition.x;
			if (Input.GetMouseButton(0)) {
				if (partWidth > 0)
					currentValue = Mathf.Clamp(pressValue - Mathf.RoundToInt(move / partWidth), 0, max);
			} else {
				pressing = false;
				if (clickEdgeToSwitch && Mathf.Abs(move) < clickMove) {
					if (pressPosition.x < mouseRect.xMin + mouseRect.width * edgeShare)
						currentValue = Mathf.Clamp(currentValue - 1, 0, max);
					else if (pressPosition.x > mouseRect.xMax - mouseRect.width * edgeShare)
						currentValue = Mathf.Clamp(currentValue + 1, 0, max);
				}
			}
		}

		smoothValue = Mathf.Lerp(smoothValue, currentValue, Time.deltaTime * smoothSpeed);
		if (Mathf.Abs(smoothValue - currentValue) < 0.001f)
			smoothValue = currentValue;
	}
}
