using UnityEngine;

/// <description>
/// Simple DestroyOnComplete. Destroy GameObject after a seconds.
/// </description>
public class DestroyOnComplete : MonoBehaviour {
	public DestroyOnComplete () {
	}
	
	/// <summary> 
	/// Destroys the system.  
	/// </summary>
	/// <param name='delay'>
	/// Delay.
    /// Time until destroyed.
	/// </param>
    public void DestroySystem(float delay)
	{
		Object.Destroy(this.gameObject, delay);
	}

    public void DestroySystem()
    {
        Object.Destroy(this.gameObject);
    }
}
