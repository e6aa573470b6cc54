/*
 * Keeps a fixed set of inactive copies of one prefab under this object and hands out the first
 * copy that is not active in the hierarchy. The pool is built only in Start, so GetObject needs
 * Start to have run. The pool never grows: when every copy is active, GetObject logs a warning and
 * returns null.
 */
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
    [SerializeField] private GameObject prefab;
    [SerializeField] private int amount;

    private GameObject[] prefabPool;

    void Start()
    {
        prefabPool = new GameObject[amount];
        for (int i = 0; i < amount; i++)
        {
            prefabPool[i] = Instantiate(prefab, transform);
            prefabPool[i].transform.localPosition = Vector3.zero;
            prefabPool[i].transform.localRotation = Quaternion.identity;
            prefabPool[i].transform.localScale = Vector3.one;
            prefabPool[i].SetActive(false);
        }
    }

    public GameObject GetObject(bool returnActive = true)
    {
        for (int i = 0; i < amount; i++)
        {
            if (!prefabPool[i].activeInHierarchy)
            {
                // With returnActive false the object stays inactive and so still counts as free.
                // The next call returns the same object unless the caller activates it.
                prefabPool[i].SetActive(returnActive);
                return prefabPool[i];
            }
        }

        Debug.LogWarning("Not enough objects in pool", this);
        return null;
    }

    /// <summary>
    /// Wraps GetObject and looks up T on the result. An empty pool or a prefab without T logs an
    /// error and returns default(T).
    /// </summary>
    public T GetObject<T>(bool returnActive = true)
    {
        GameObject objectRetrieved = GetObject(returnActive);

        T component = default(T);

        if (objectRetrieved != null)
        {
            component = objectRetrieved.GetComponent<T>();
        }

        if(component == null)
        {
            Debug.LogError(new System.Exception("This pooler does not contain objects of type" + typeof(T)),this);
        }

        return component;
    }





}
