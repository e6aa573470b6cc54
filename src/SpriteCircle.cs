/*
 * Spins a child sprite about Y while it rises, keeping it turned toward the main camera, for one
 * timed cycle after each enable. The timer advances at timerMult per second. With timerMult 2, the
 * spiral particle system stops looping at 0.4 s, and the cycle ends at 0.5 s, when the sprite is
 * hidden and play stops. With isTest the sprite stays visible and the cycle repeats from the
 * original pose.
 */
using UnityEngine;

public class SpriteCircle : MonoBehaviour
{
    [SerializeField] private float rotSpeed = 1;
    [SerializeField] private float yGrowSpeed = 1;
    [SerializeField] private float timerMult = 1;
    [SerializeField] private Vector3 offset;
    [SerializeField] private bool isTest;

    [Space, SerializeField] private ParticleSystem spiral;
    [SerializeField] private Transform particlePivot;

    private float timer;
    private Vector3 originalPos;
    private bool isPlaying = true;
    private SpriteRenderer spriteRenderer;

    void Awake()
    {
        this.spriteRenderer = this.GetComponentInChildren<SpriteRenderer>();
        this.originalPos = this.transform.localPosition;
    }

    // Start is called before the first frame update
    void Start()
    {
        // The offset is applied once, in the sprite's local space, and the pivot is turned 90
        // degrees about Y.
        this.spriteRenderer.transform.Translate(this.offset);
        this.originalPos = this.transform.localPosition;
        if (this.particlePivot != null)
        {
            this.particlePivot.transform.Translate(this.offset);
            this.particlePivot.localRotation = Quaternion.Euler(Vector3.up * 90.0f);
        }
    }

    void OnEnable()
    {
        this.spriteRenderer.color = Color.white;
        this.timer = 0.0f;
        this.isPlaying = true;
        this.transform.localRotation = Quaternion.identity;
        // originalPos comes from Awake, so every enable restores the starting pose.
        this.transform.localPosition = this.originalPos;
    }

    // Update is called once per frame
    void Update()
    {
        if (!this.isPlaying) return;

        this.timer += Time.deltaTime * this.timerMult;
        if(this.timer > 0.8f && !this.isTest)
        {
            var main = spiral.main;
            main.loop = false;
        }

        if(this.timer > 1.0f)
        {
            this.spriteRenderer.color = (this.isTest) ? Color.white : Color.clear;
            this.timer = 0.0f;
            this.isPlaying = this.isTest;
            this.transform.localRotation = Quaternion.identity;
            this.transform.localPosition = this.originalPos;
        }

        transform.Rotate(0, Time.deltaTime * this.rotSpeed, 0);

        transform.Translate(Vector3.up * Time.deltaTime * this.yGrowSpeed);
        this.spriteRenderer.transform.LookAt(Camera.main.transform);
    }
}
