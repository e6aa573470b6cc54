/*
 * Applies a Spine skin chosen by index to either a SkeletonAnimation or a SkeletonGraphic,
 * depending on TypeOf, which Awake reads once to fetch the matching component. SetSkin stores the
 * index and assigns WorldIndex. The WorldIndex setter clamps the index to the skin list, applies
 * that skin, and shows or hides the Ojos slot.
 */
using UnityEngine;
using Spine.Unity;

public class BeeController : MonoBehaviour 
{
    public enum TypeOfObject{
        Skeleton=0,
        UIComponent=1
    }

	[SerializeField]
	private string[] skinNames;

    [SerializeField]
    private int currentSkin;

    public TypeOfObject TypeOf;
    private int worldIndex;

    private SkeletonAnimation skeletonAnim;
    private SkeletonGraphic skeletonGrap;
     
    public int WorldIndex
    {
        set
        {
            if(TypeOf==TypeOfObject.Skeleton)
            {
                // Clamping keeps out-of-range indices on the first or last skin; for example, 20
                // with 12 skins becomes 11.
                worldIndex = Mathf.Clamp(value, 0, skinNames.Length-1);
                skeletonAnim.skeleton.SetSkin (skinNames [worldIndex]);
                // Slots are reset to the setup pose so they take the new skin's attachments.
                skeletonAnim.skeleton.SetSlotsToSetupPose ();
                switch(worldIndex)
                {
                    // Indices 6 and 11 make the Ojos slot transparent, and all other indices
                    // restore it to white.
                    case 6:
                    case 11:
                        skeletonAnim.skeleton.FindSlot("Ojos").SetColor(Color.clear);
                    break;
                    default:
                        skeletonAnim.skeleton.FindSlot("Ojos").SetColor(Color.white);
                    break;
                }
            }
            else if(TypeOf==TypeOfObject.UIComponent)
            {
                worldIndex = Mathf.Clamp(value, 0, skinNames.Length-1);
                skeletonGrap.Skeleton.SetSkin (skinNames [worldIndex]);
                skeletonGrap.Skeleton.SetSlotsToSetupPose ();
                switch(worldIndex)
                {
                    case 6:
                    case 11:
                        skeletonGrap.Skeleton.FindSlot("Ojos").SetColor(Color.clear);
                    break;
                    default:
                        skeletonGrap.Skeleton.FindSlot("Ojos").SetColor(Color.white);
                    break;
                }
            }
        }
    }

	// Use this for initialization
	void Awake () 
    {
        // TypeOf is read only here, so changing it later leaves the other component reference
        // null.
        if(TypeOf==TypeOfObject.Skeleton)
        {
		    skeletonAnim = GetComponent<SkeletonAnimation> ();
        }
        else if(TypeOf==TypeOfObject.UIComponent)
        {
            skeletonGrap = GetComponent<SkeletonGraphic> ();
        }
	}

    [ContextMenu("Set Skin")]
    void SetSkin()
    {
        SetSkin(currentSkin);
    }

    public void SetSkin (int skinIndex)
    {
        if(TypeOf==TypeOfObject.Skeleton)
        {
            // Returns without storing the index when the component was not found.
            if (skeletonAnim == null)
                return;

            currentSkin = skinIndex;

            WorldIndex = skinIndex;
        }
        else if(TypeOf==TypeOfObject.UIComponent)
        {
             if (skeletonGrap == null)
                return;

            currentSkin = skinIndex;

            WorldIndex = skinIndex;
        }
    }
}
