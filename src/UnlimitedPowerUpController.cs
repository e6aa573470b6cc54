/*
 * Shows a set of prize pickups on a circle around this object, taken from a fixed pool where each
 * present type's integer value is its pool index. Populating hides the pool, records the indices
 * in use in activatedContents, places them and moves a background effect to a preset spot for the
 * count. PutAway then sends them off one by one in reverse order and stops the frame particles,
 * and Skip flags each shown pickup as skipped.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnlimitedPowerUpController : MonoBehaviour
{
    public PickupCoinAnimation pickupCoin;

    public CurveAnimation[] PowerupArray;
    public GiftsManager.TypeOfPresent[] types;

    public GameObject frameFX;
    public GameObject frameFXBall;

    [SerializeField] Animator amazingAnimator;
    [SerializeField] Animator freeAnimator;


    public bool zIsForward;

    int[] activatedContents;

    [SerializeField] private Transform[] frameFXpos;

    private CurveAnimation[] coins;
    [SerializeField] private CurveAnimation coinFollower;

    public Vector3 worldPoint;
    public float scaleOffset = .1f;
    public float offsetFrame = .1f;

    [Header("Test")]
    public int coinAmount = 15;

    [SerializeField] private float radius = 1f;
    private float newRadius = 0.05f;

    // Start is called before the first frame update
    void Start()
    {
        // When zIsForward is false the inspector types are shown at once; otherwise nothing shows
        // until a PopulateCircle call.
        if(!zIsForward)
        {
            PopulateCircle(types);
        }
    }

    public void PopulateCircle(List<GiftsManager.Gift> gift)
    {
        // Hides the whole pool first so pickups from an earlier call do not stay visible.
        ResetVisibility();
        var contents = new GiftsManager.TypeOfPresent[gift.Count];

        for (int i = 0; i < contents.Length; i++)
        {
            print("daily rewards: " + gift[i].type );
            contents[i] = gift[i].type;

        }

        PopulateCircle(contents);
        for (int i = 0; i < gift.Count; i++)
        {
            if (gift[i].desText != null)
            {
                InsertTitle(gift[i],i);
            }
        }
    }
    public void PopulateCircle(GiftsManager.TypeOfPresent[] contents)
    {
        activatedContents = new int[contents.Length];
        // A single prize keeps its authored position and scale; the array must not be empty, since
        // contents[0] is read here.
        if (contents.Length < 2)
        {
            SaveContentIndex(0, (int)contents[0]);
            PowerupArray[activatedContents[0]].gameObject.SetActive(true);

            SetBGParticle(activatedContents.Length);
        }
        else
        {
            for (int i = 0; i < contents.Length; i++)
            {
                var initTransform = SaveContentIndex(i, (int)contents[i]);

                SetInitialPosition(i, contents.Length, ref initTransform);
            }
            SetBGParticle(activatedContents.Length);
        }

    }

    private void ResetVisibility()
    {
        for (int i = 0; i < PowerupArray.Length; i++)
        {
            PowerupArray[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Casting the present type to int gives the pool index, so two prizes of the same type share
    /// one pickup and the later slot's placement wins.
    /// </summary>
    public Transform SaveContentIndex(int index, int value)
    {
        activatedContents[index] = value;
        var initTransform = PowerupArray[activatedContents[index]].transform;
        return initTransform;
    }

    void InsertTitle(GiftsManager.Gift gift)
    {
        PowerupArray[activatedContents[0]].GetComponent<CurveAnimation>().AddText(gift.desText);
    }

    void InsertTitle(GiftsManager.Gift gift, int index)
    {
        var power = PowerupArray[activatedContents[index]];
        var animation = power.GetComponent<CurveAnimation>();
        animation.AddText(gift.desText);
    }

    void InsertDescription(GiftsManager.Gift gift)
    {
        PowerupArray[activatedContents[0]].GetComponent<UnlimitedPowerUpAnimation>().RaiseText();
        PowerupArray[activatedContents[0]].GetComponent<UnlimitedPowerUpAnimation>().AddSubtitle();
    }

    public void SetBGParticle(int numberObjects)
    {
        frameFXBall.transform.parent.localEulerAngles = Vector3.zero;

        // Only five preset positions are used, so counts above five share the fifth; numberObjects
        // must be at least one.
        if (numberObjects > 5)
        {
            numberObjects = 5;
        }

        frameFXBall.transform.position = frameFXpos[numberObjects - 1].position;

        frameFXBall.transform.parent.localEulerAngles = new Vector3(0,0,90);
        frameFX.gameObject.SetActive(true);
    }

    public void SetInitialPosition(int index, int lenght, ref Transform initTransform)
    {
        float phase = 0f;

        // For two prizes the minus-90-degree phase puts index 0 at (-radius, 0) and index 1 at
        // (radius, 0).
        if (lenght == 2)
        {
            phase = -Mathf.PI / 2f;
        }

        // Angles run clockwise from the top since x uses sine and y cosine, e.g. four prizes at
        // radius 1 sit at (0,1), (1,0), (0,-1), (-1,0).
        float multiplier = Mathf.Deg2Rad * (360f / lenght);
        float x = (Mathf.Sin(multiplier * index + phase) * radius);
        float y = (Mathf.Cos(multiplier * index + phase) * radius);

        if(zIsForward)
        {
            initTransform.position = transform.position + new Vector3(x, y, 0);
        }
        else
        {
            // Without zIsForward the circle lies in the YZ plane, with the sine offset on z.
            initTransform.position = transform.position + new Vector3(0, y, x);
        }
        

        // Shrinks from the current scale, e.g. three prizes with scaleOffset 0.1 take 0.2 off each
        // axis; repeated calls keep shrinking the same pickup.
        initTransform.localScale = initTransform.localScale - Vector3.one * ((lenght - 1) * scaleOffset);
        initTransform.gameObject.SetActive(true);
    }

    public void ChangeCoin(int index)
    {
        pickupCoin.ChangeSprite(index);
    }

    public IEnumerator TravelFollowerCoinsCoroutine(int amount)
    {
        coins = new CurveAnimation[amount];

        // Spawns amount - 1 followers at gaps of 0.5 / coinAmount seconds; the last one, at index
        // amount - 2, gets its trail and shards.
        for (int i = 0; i < amount - 1; i++)
        {
            yield return new WaitForSeconds(.5f / coinAmount);
            coins[i] = Instantiate(coinFollower, transform);
            coins[i].finalPosGO = pickupCoin.finalPosGO;
            coins[i].TriggerTravel();

            if (i == (amount - 2))
            {
                print("last coin");
                coins[i].gameObject.GetComponent<PickupCoinAnimation>().trail.SetActive(true);
                coins[i].gameObject.GetComponent<PickupCoinAnimation>().shards.SetActive(true);

            }
        }
    }

    [ContextMenu("PutAway")]
    public void PutAway()
    {
        StartCoroutine(PutAwayCoroutine());
    }

    IEnumerator PutAwayCoroutine()
    {
        // ReverseArray works in place, so activatedContents itself is left reversed and a second
        // PutAway walks it in the original order.
        var reversedContents = ReverseArray(activatedContents);

        for (int i = 0; i < reversedContents.Length; i++)
        {
            yield return new WaitForSeconds(.06f);
            int temp = reversedContents[i];
            // Pickups with a target travel to it; those without one shrink to nothing over 0.5 s.
            if(PowerupArray[temp].finalPosGO != null)
            {
                PowerupArray[reversedContents[i]].TriggerTravel();
            }
            else
            {
                PowerupArray[reversedContents[i]].transform.DOScale(Vector3.zero, .5f).SetEase(Ease.InBack);
            }
        }
        
        Component[] children = frameFX.GetComponentsInChildren<ParticleSystem>(true);
        foreach (ParticleSystem system in children)
            system.Stop();

        amazingAnimator.SetTrigger("Travel");
        freeAnimator.SetTrigger("Travel");
    }

    public T[] ReverseArray<T>(T[] array)
    {
        // Swaps from both ends inward until the indices meet, so the middle of an odd-length array
        // stays put: [a,b,c] becomes [c,b,a].
        for (int i = 0, j = array.Length - 1; i < j; i++, j--)
        {
            T temp = array[j];
            array[j] = array[i];
            array[i] = temp;
        }
        return array;
    }

    [ContextMenu("Skip")]
    public void Skip()
    {
        for (int i = activatedContents.Length - 1; i >= 0; i--)
        {
            PowerupArray[activatedContents[i]].GetComponent<CurveAnimation>().IsSkipped = true;
        }
    }
}
