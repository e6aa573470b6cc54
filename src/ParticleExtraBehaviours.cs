/*
 * Shows a UI image that tracks this particle object on screen. On each enable it takes the game
 * HUD as canvas and, if a sprite is set, spawns a follower there. It destroys any earlier follower
 * first, and destroys its follower when this object is destroyed.
 */
using UnityEngine;
using UnityEngine.Events;

public class ParticleExtraBehaviours : MonoBehaviour
{
    public Sprite uiSprite;

    [SerializeField] Transform uiCanvas;
    public ParticleFollower uiPrefab;

    ParticleFollower uiImageInstance;

    private void OnEnable()
    {
        // This replaces the serialized canvas on every enable, so the inspector value does not
        // survive enabling.
        uiCanvas =  GameControll.instance.cameraControll.gameHuds.transform;

        if (uiSprite != null)
        {
            InstanciateUiObject();
        }   
    }

    void InstanciateUiObject()
    {
        InstanciateUiObject(uiSprite);
    }

    public void InstanciateUiObject(Sprite sprite)
    {
        if(uiCanvas != null)
        {
            // Destroying the old instance first keeps at most one follower per emitter.
            if (uiImageInstance != null)
                Destroy(uiImageInstance.gameObject);

            // Passing false means the instance takes the canvas's space instead of keeping its
            // prefab world position.
            uiImageInstance = Instantiate(uiPrefab, uiCanvas, false);
            uiImageInstance.image.sprite = sprite;

            var newPos = RectTransformUtility.WorldToScreenPoint(Camera.main, transform.position);
            uiImageInstance.rectTransform.position = newPos;

            // The follower reads this reference every frame to track the emitter.
            uiImageInstance.parent = this;
        }
    }

    private void OnDestroy()
    {
        // Unity's null check also catches a follower that was already destroyed.
        if (uiImageInstance == null)
            return;

        Destroy(uiImageInstance.gameObject);
    }
}
