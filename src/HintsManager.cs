using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class Hints manage, in charge to control all the hints events 
/// the hints are the icons at the up corner in the moment to play a level, and manage the way
/// there are in charge to know if the elements are destroyed and they were achieved for a win
/// </summary>
public class HintsManager : MonoBehaviour 
{
	// for the Icons or set of hints
	[Header ("Hints")]
	public Hint[] m_hintsArray;

	// The methods for the event 
	public delegate void DecreaseAction (int id, int amount);
	public static event DecreaseAction onDecrease;

	// for test 
	[Header ("Test Values")]
	public int _id;
	public int _amount;

	//Start is called on the frame when a script is enabled just before any of the Update methods are called the first time 
	private void Start ()
	{
		if (idHintsDifferent ())
		{
		}
		else
		{
			throw new ArgumentException ("Existen IDs de Hints repetidos en la escena actual.");
		}
	}

    /// <summary>
    /// Method to verify if alle the ruyle's hints (for the current level) are achieved
    /// </summary>
    /// <returns>true if all is achieved</returns>
	public bool allHintsAchieved ()
	{
		List<Hint> activeHints = getActiveHints ();
		// number of hints
		int totalCuantity = activeHints.Count;
		int cont = 0;

		for (int i = 0; i < totalCuantity; i++) 
		{
			if (activeHints [i].m_achieved)
				cont++;
		}

		if (cont == totalCuantity)
			return true;
		
		return false;
	}

	/// <summary>
	/// Idses the hints different, validates if there are ids in the hints that are equal
	/// </summary>
	public bool idHintsDifferent ()
	{
		List<Hint> activeHints = getActiveHints ();
		int size = activeHints.Count;
		for (int i = 0; i < size -1; i++) 
		{
			for (int j = i + 1; j < size; j++) 
			{
				if (activeHints[i].m_id == activeHints[j].m_id)
					return false;
			}
		}
		return true;
	}

    /// <summary>
    /// This method raises an event in charge to tell to all the hints that must descrease (if they share the id)
    /// </summary>
	public void decreaseHints ()
	{
		if (onDecrease != null)
			onDecrease (_id, _amount);
	}

    /// <summary>
    /// Getter for the hint's array.
    /// </summary>
    /// <returns>a list of the current hints.</returns>
	private List<Hint> getActiveHints ()
	{
		List<Hint> temp = new List<Hint>();
		for (int i = 0; i < m_hintsArray.Length; i++) 
		{
			if (m_hintsArray[i].gameObject.activeInHierarchy)
				temp.Add (m_hintsArray [i]);
		}
		return temp;
	}
}
