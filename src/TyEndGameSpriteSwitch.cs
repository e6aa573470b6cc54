/*
 * Chooses the prop sprite, pose and extra objects for an end-game Spine character from a condition
 * string, then re-attaches the sprite. Enabling the object applies the default case by passing an
 * empty string.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine.Unity.Modules;

public class TyEndGameSpriteSwitch : MonoBehaviour
{

    [SerializeField] SpriteAttacher spriteAttacher;

    [SerializeField] Sprite[] props;

    [SerializeField] GameObject balloons;
    [SerializeField] GameObject voodie;
    [SerializeField] SkeletonAnimation skeletonAnimation;

    public string test;

    void OnEnable()
    {
        SwitchSprites(string.Empty);
    }

    [ContextMenu("testswitch")]
    public void TestSwitchSprites()
    {
        SwitchSprites(test);
    }
    public void SwitchSprites(string condition)
    {
        // Only the default case hides balloons and voodie, and the first three cases keep the
        // current animation, so those cases inherit whatever the previous call set; props needs at
        // least five entries.
        switch (condition)
        {
            case "moves":
                spriteAttacher.sprite = props[2];
                break;
            case "bbombs":
                spriteAttacher.sprite = props[3];
                break;
            case "pool8s":
                spriteAttacher.sprite = props[1];
                break;
            case "voodieBallons":
                skeletonAnimation.AnimationName = "Pose_asustado";
                spriteAttacher.sprite = props[4];
                balloons.SetActive(true);
                break;
            case "voodie":
                skeletonAnimation.AnimationName = "Pose_asustado";
                spriteAttacher.sprite = props[4];
                voodie.SetActive(true);
                break;
            default:
                skeletonAnimation.AnimationName = "Pose_llorando";
                balloons.SetActive(false);
                voodie.SetActive(false);
                spriteAttacher.sprite = props[2];
                break;
        }
        // Initializing and attaching after every case makes the newly chosen sprite show on the
        // skeleton.
        spriteAttacher.Initialize(true);
        spriteAttacher.Attach();
    }
}
