/*
 * Slides two window decorations between a rest position and a shown position, and puts a random
 * holiday sprite on the bottom one. Awake keeps one instance reachable through the static
 * Instance. Start records each element's starting local position and works out its target from the
 * movement distances. On narrow-ratio screens it first enlarges the top element and raises it.
 * Calls to setUpWindowDecorations or the context-menu entries then run the Move coroutine between
 * the stored endpoints.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HolidayController : MonoBehaviour
{
    #region Inspector Vars
    [Header("Window Decoration Objects")]
    [SerializeField] private GameObject topWindowElement;
    [SerializeField] private GameObject bottomWindowElement;
    [SerializeField] private Sprite[] holidaySprites;

    [Header("Window Decoration Movement Controllers")]
    [SerializeField] private float topDistanceToMove = -2f;
    [SerializeField] private float BottomDistanceToMove = 4f;
    [SerializeField] private float TimeToMove = 0.5f;
    /// <summary>
    /// Maps normalized progress t in 0..1 to the interpolation factor, so the curve shapes the
    /// easing.
    /// </summary>
    [SerializeField] private AnimationCurve TimeCurve;

    [Header("Window Decoration Multiple Resolutions")]
    [SerializeField] private float Offset_SquareDeviceScale = 0.27f;
    [SerializeField] private float Offset_SquareDevicePos = 35f;
    [SerializeField] private float Offset_LargeDevicePos = 150f;

    #endregion
    #region Private Vars

    private Vector3 TopInitalPos;
    private Vector3 BottomInitalPos;
    private Vector3 TopFinalPos;
    private Vector3 BottomFinalPos;
    private int imageIndex;
    /// <summary>
    /// Holds the first HolidayController that woke; any later one destroys its own GameObject in
    /// Awake.
    /// </summary>
    private static HolidayController holidayController;
    #endregion
    #region Public Vars
    public static HolidayController Instance
    {
        get { return holidayController; }
        set { holidayController = value; }
    }
    #endregion
    #region Unity Lifecycle
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    // Use this for initialization
    void Start()
    {
        TopInitalPos = topWindowElement.transform.localPosition;
        BottomInitalPos = bottomWindowElement.transform.localPosition;
        TopFinalPos = new Vector3(TopInitalPos.x, TopInitalPos.y + topDistanceToMove, TopInitalPos.z);
        BottomFinalPos = new Vector3(BottomInitalPos.x, BottomInitalPos.y + BottomDistanceToMove, BottomInitalPos.z);
        // Example with the defaults: a top element at y 0 is raised to 35, then its target is 35 -
        // 2 - 35 = -2. It ends where it would on a wide screen, but travels 37 units instead of 2.
        if (IsSquareDevice())
        {
            // Adds 0.27 to each scale axis rather than multiplying, so a scale of 1 becomes 1.27.
            topWindowElement.transform.localScale = new Vector3(topWindowElement.transform.localScale.x + Offset_SquareDeviceScale, topWindowElement.transform.localScale.y + Offset_SquareDeviceScale, topWindowElement.transform.localScale.z + Offset_SquareDeviceScale);
            topWindowElement.transform.localPosition = new Vector3(topWindowElement.transform.localPosition.x, topWindowElement.transform.localPosition.y + (Offset_SquareDevicePos), topWindowElement.transform.localPosition.z);
            TopInitalPos = topWindowElement.transform.localPosition;
            TopFinalPos = new Vector3(TopInitalPos.x, TopInitalPos.y + topDistanceToMove - Offset_SquareDevicePos, TopInitalPos.z);
        }
    }

    #endregion
    #region Public Functions
    public void setUpWindowDecorations(bool TurnOn)
    {
        if (TurnOn)
        {
            // The integer Random.Range excludes its upper bound, so the index falls in
            // 0..Length-1; holidaySprites needs at least one entry.
            imageIndex = Random.Range(0, holidaySprites.Length);
            bottomWindowElement.GetComponent<Image>().sprite = holidaySprites[imageIndex];
        }
        // Hiding keeps the sprite already shown and only slides the elements back.
        StartCoroutine(Move(TurnOn));
    }
    #endregion
    #region Private Functions
    /// <summary>
    /// Each run starts from the stored endpoints, not from the elements' current positions. Showing
    /// goes initial to final, hiding goes final to initial.
    /// </summary>
    IEnumerator Move(bool activate)
    {
        float t = 0f;
        do
        {
            // With TimeToMove 0.5 at 60 fps, t grows about 0.033 per frame and reaches 1 after
            // roughly 30 frames. The do-while applies at least one step.
            t += Time.deltaTime / TimeToMove;
            if (activate)
            {
                topWindowElement.transform.localPosition = Vector3.Lerp(TopInitalPos, TopFinalPos, TimeCurve.Evaluate(t));
                bottomWindowElement.transform.localPosition = Vector3.Lerp(BottomInitalPos, BottomFinalPos, TimeCurve.Evaluate(t));
            }
            else
            {
                topWindowElement.transform.localPosition = Vector3.Lerp(TopFinalPos, TopInitalPos, TimeCurve.Evaluate(t));
                bottomWindowElement.transform.localPosition = Vector3.Lerp(BottomFinalPos, BottomInitalPos, TimeCurve.Evaluate(t));
            }
            yield return null;
        } while (t < 1f);
    }
    public bool IsSquareDevice()
    {
        // Orders the screen sides so the ratio is the same in portrait and landscape.
        float major = Screen.width > Screen.height ? Screen.width : Screen.height;
        float minor = Screen.width < Screen.height ? Screen.width : Screen.height;

        bool isSquared = false;

        // Example: 2048x1536 gives 1.33 and counts as square, while 1920x1080 gives 1.78 and does
        // not.
        if (major / minor <= 1.4f)
        {
            isSquared = true;
        }
        else
        {
            isSquared = false;
        }
        return isSquared;
    }
    #endregion
    #region Context Menu Functions
    /// <summary>
    /// Inspector menu entry that does the same as setUpWindowDecorations(true).
    /// </summary>
    [ContextMenu("ShowDecorations")]
    void setUpWindowDecorations()
    {
        imageIndex = Random.Range(0, holidaySprites.Length);
        bottomWindowElement.GetComponent<Image>().sprite = holidaySprites[imageIndex];
        StartCoroutine(Move(true));
    }

    [ContextMenu("HideDecorations")]
    void WindowDecorationsOut()
    {
        StartCoroutine(Move(false));
    }
    #endregion
}
