/*
 * Power-up prize pickup that, at Awake, fills its subtitle from the game's text database by
 * typeIndex and hides it until it is needed. Collecting runs the shared collect animation, and the
 * power-up effect object and the child particle systems can be switched on or stopped separately.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlimitedPowerUpAnimation : CurveAnimation
{
    private ParticleSystem powerupfx;

    [SerializeField] private GameObject powerUpFXGO;
    [SerializeField] private GameObject subtitleGO;

    [SerializeField] private int typeIndex;

    [SerializeField] AudioClip getPrizeAudio;

    protected override void Awake()
    {
        base.Awake();
        if (subtitleGO != null)
        {
            // AddSubtitle activates the subtitle in order to set its text, so it is hidden again
            // right after.
            AddSubtitle();
            subtitleGO.SetActive(false);
        }
    } 

    public void GetPowerUpAnimation()
    {
        StartCoroutine(GetAnimationCoRoutine(finalPosGO.transform.position));
    }
    public override void PlaySFX()
    {
        // Plays the shared controller's first star sound at that controller's position.
        AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.starSounds[0], GameControll.instance.soundControll.transform.position, 1f);
    }

    public void EnterPowerUpCoroutine()
    {
        powerUpFXGO.SetActive(true);
    }

    public void StopPSystem()
    {
        Component[] children = GetComponentsInChildren<ParticleSystem>(true);
        foreach (ParticleSystem system in children)
            system.Stop();
    }

    public void AddSubtitle()
    {
        subtitleGO.SetActive(true);
        // typeIndex 0 reads key "pu6" and 1 to 4 read "pu2" to "pu5"; any other value leaves the
        // text as it was.
        switch (typeIndex)
        {
            case 0:
                subtitleGO.GetComponent<Text>().text = GameControll.instance.dataBase.getInGameText("pu6");
                break;
            case 1:
                subtitleGO.GetComponent<Text>().text = GameControll.instance.dataBase.getInGameText("pu2");
                break;
            case 2:
                subtitleGO.GetComponent<Text>().text = GameControll.instance.dataBase.getInGameText("pu3");
                break;
            case 3:
                subtitleGO.GetComponent<Text>().text = GameControll.instance.dataBase.getInGameText("pu4");
                break;
            case 4:
                subtitleGO.GetComponent<Text>().text = GameControll.instance.dataBase.getInGameText("pu5");
                break;
        }
    }
}
