/*
 * Swaps the shader of every listed material between newShader and the shader the first material
 * had at Awake, following changeShader when allowChange is set, and restores that shader on
 * disable or destroy.
 */
using UnityEngine;

public class ShaderTester : MonoBehaviour
{
    [SerializeField]
    Shader newShader;

    [SerializeField]
    Shader originalShader;

    [SerializeField]
    bool changeShader;

    [SerializeField]
    bool allowChange;

    [SerializeField]
    Material[] materialsToChange;

    public bool ChangeShader
    {
        set
        {
            changeShader = value;
            ChangeMaterialShader(changeShader ? newShader : originalShader);
        }
    }

    void Awake()
    {
        // Replaces any serialized value and needs at least one material.
        originalShader = materialsToChange[0].shader;
    }

    void Start()
    {
        if (!allowChange)
            return;

        ChangeShader = changeShader;
    }

    void OnValidate()
    {
        if (!allowChange)
            return;

        ChangeShader = changeShader;
    }

    void OnDisable()
    {
        ChangeMaterialShader(originalShader);
    }

    void OnDestroy()
    {
        ChangeMaterialShader(originalShader);
    }

    void ChangeMaterialShader(Shader shader)
    {
        foreach (Material mat in materialsToChange)
        {
            mat.shader = shader;
        }
    }
}
