/*
 * Sets one colour property on the materials of a listed set of particle renderers. The NewColor
 * setter builds the material list on demand and writes the colour to each material.
 */
using UnityEngine;

public class MaterialPropertyChanger : MonoBehaviour
{
    [SerializeField] ParticleSystemRenderer[] particleSystems;   

    [SerializeField] string propertyName;
    [SerializeField] Color newColor;

    Material[] materials;

    private void Awake()
    {
        InitMaterials();
    }

    public Color NewColor
    {
        set
        {
            newColor = value;

            // Covers a call made before Awake, as when the component sits on an inactive object.
            if (materials == null)
                InitMaterials();

            foreach(var mat in materials)
                mat.SetColor(propertyName, newColor);
        }
    }

    private void OnValidate()
    {
        // Editor edits are applied only after the materials exist.
        if (materials != null)
            NewColor = newColor;
    }

    void InitMaterials()
    {
        materials = new Material[particleSystems.Length];
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i] = particleSystems[i].material;
        }
    }
}
