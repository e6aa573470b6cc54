/*
 * Creates the hint prefab once, as a child of this object at its position and rotation. It also
 * requires a WinCondition and fetches it in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(WinCondition))]
public class HintController : MonoBehaviour
{
    [SerializeField] GameObject hintPrefab;

    WinCondition winCondition;
    GameObject hintObject;

    private void Awake()
    {
        winCondition = GetComponent<WinCondition>();
    }

    // Use this for initialization
    void Start()
    {
        hintObject = Instantiate(hintPrefab, transform.position, transform.rotation, transform);
    }
}
