/*
 * Tracks time-limited items by saving a start time and a duration in player preferences, then
 * comparing the whole seconds elapsed since that start against the duration.
 */
using System;
using UnityEngine;

public static class ItemsByTime
{

	public static void registerTimeForItem(string itemName, int secondsForItemDuration)
	{

		//Save Current Time
		DateTime Datetime = System.DateTime.Now;
		Int64 Int64time = Datetime.Ticks;
		PlayerPrefsX.SetLong(itemName + "ByTimeStart", Int64time);
		PlayerPrefs.SetInt(itemName + "ByTimeDuration", secondsForItemDuration);
	}

	// get (second) 
	public static int getTimeForItem(string itemName)
	{
		Int64 long64time = PlayerPrefsX.GetLong(itemName + "ByTimeStart");

		TimeSpan ts = new TimeSpan(long64time);
		double totalMsBegin = ts.TotalSeconds;


		Int64 Int64time = System.DateTime.Now.Ticks;
		ts = new TimeSpan(Int64time);
		double totalMsEnd = ts.TotalSeconds;

		// Fractional seconds are truncated, so the elapsed time stays 0 during the first second
		// after registering.
		int timeSinceInit = (int)(totalMsEnd - totalMsBegin);

		if (timeSinceInit < 0)
		{
			//in case time changed in the phone
			timeSinceInit = 0;
		}

		return timeSinceInit;

	}

	public static int getRamainingTimeForItem(string itemName)
	{
		int timeSinceInit = getTimeForItem(itemName);
		int durationInSecond = PlayerPrefs.GetInt(itemName + "ByTimeDuration");
		// This goes negative once the duration has passed, e.g. a duration of 60 and an elapsed
		// time of 75 gives -15.
		return durationInSecond - timeSinceInit;
	}

	public static bool isItemAvailable(string itemName){

		// An elapsed time of 0 counts as unavailable, which includes the first second after
		// registering; e.g. with a duration of 60, the item is available from 1 to 60 seconds.
		int timeSinceInit = getTimeForItem(itemName);
		int durationInSecond = PlayerPrefs.GetInt(itemName + "ByTimeDuration");

		//not initialized or > duration
		if (timeSinceInit != 0  && timeSinceInit  <= durationInSecond)
		{
			return true;
		}

		return false;
	}

}
