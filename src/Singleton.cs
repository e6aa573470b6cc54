/*
 * Stores the first T to wake in the static instance field and destroys the GameObject of any later
 * T, so SingletonAwake runs only for that first instance.
 */
using UnityEngine;

/// <summary>
/// Base for singletons
/// </summary>

public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    public static T instance;
    public abstract void SingletonAwake();
    protected void Awake()
    {
        if (instance == null)
        {
            instance = GetComponent<T>();
            SingletonAwake();
        }
        else
        {
            Debug.LogWarning("Warning: There is already an instance of " + typeof(T) + " in the scene! \nDestoying this gameobject.");
            Destroy(gameObject);
        }
    }
}
