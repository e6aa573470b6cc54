/*
 * Drives a shader's brightness and tint from serialized fields, and plays an Animator trigger each
 * time the component is enabled. Update and OnValidate push both fields through the properties
 * every frame and on each inspector edit, in edit mode too. This means field changes made without
 * the setters still reach the inherited effectMaterial.
 */
using UnityEngine;

[ExecuteInEditMode, RequireComponent(typeof(Animator))]
    public class ShieldBehaviour : ImageEffectBehaviour
    {
        [SerializeField] private float brightness;
        [SerializeField] private Color color = new Color(1,1,1,0);
        ImageEffectBehaviour imageEffect;

        Animator animator;

        public float Brightness
        {
            set
            {
                this.brightness = value;
                this.effectMaterial.SetFloat("_ColorVal", this.brightness);
            }
            get
            {
                return this.brightness;
            }
        }

        public Color Color
        {
            set
            {
                this.color = value;
                this.effectMaterial.SetColor("_Color", this.color);
            }
            get
            {
                return this.color;
            }
        }

        void Awake()
        {
            this.animator = GetComponent<Animator>();
        }

        void OnEnable()
        {
            this.animator.enabled = true;
            this.animator.SetTrigger("play");
        }

        /// <summary>
        /// Disabling stops Update; the alpha change is stored only in the field and reaches the
        /// material when the pushes resume.
        /// </summary>
        public void FinishEffect()
        {
            this.enabled = false;
            this.animator.enabled = false;
            this.Brightness = 0.0f;
            this.color.a = 0.0f;
        }

        void Update()
        {
            this.Brightness = this.brightness;
            this.Color = this.color;
        }

        private void OnValidate()
        {
            this.Brightness = this.brightness;
            this.Color = this.color;
        }
    }
