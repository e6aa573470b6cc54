/*
 * Keeps wall-clock timestamps in PlayerPrefs as DateTime tick strings: the first launch time
 * (written once), the current launch time, and per-name reset times. getTicksFor turns a reset
 * time into elapsed ticks.
 */
using UnityEngine;
using System;
public class timeControll : MonoBehaviour
{
    long firstStartPlayTime;
    long actualStartPlayTime;
    /// <summary>
    /// DateTime ticks are 100 ns, so 10,000,000 ticks make one second.
    /// </summary>
    long secondDivisor = 10000000L;

    // Start is called before the first frame update
    void Start()
    {
        // A missing key reads back as an empty string, which marks the first launch. A stored
        // value that is not a number makes long.Parse throw.
        string firstPlayTime = PlayerPrefs.GetString("firstStartPlayTime");
        if (firstPlayTime == string.Empty)
        {
            PlayerPrefs.SetString("firstStartPlayTime", string.Empty + System.DateTime.Now.Ticks);
            firstPlayTime = PlayerPrefs.GetString("firstStartPlayTime");
            firstStartPlayTime = long.Parse(firstPlayTime);
        }
        else {
            firstStartPlayTime = long.Parse(firstPlayTime);
        }

        actualStartPlayTime = System.DateTime.Now.Ticks;
        PlayerPrefs.SetString("actualStartPlayTime", string.Empty + actualStartPlayTime);
    }

    // Update is called once per frame
    void Update()
    {
        // Logs every frame. With no 'sample' reset stored the value is 0, and integer division
        // drops fractions of a second.
        print("SAMPLE TIME " + getTicksFor("sample")/secondDivisor);
    }

    /// <summary>
    /// Gets the ticks since first game play.
    /// </summary>
    /// <returns>The ticks since first game play.</returns>
    public long getTicksSinceFirstGamePlay() {
        long actTime = System.DateTime.Now.Ticks;

        // Depends on Start having set firstStartPlayTime. Before that it is 0, and the full
        // DateTime.Now.Ticks is returned.
        long deltaTime = actTime - firstStartPlayTime;

        return deltaTime;
    }

    public void resetTicksFor(string objectName) {
        PlayerPrefs.SetString(objectName + "SetTime", string.Empty + System.DateTime.Now.Ticks);
    }

    /// <summary>
    /// Stores ticks, exactly like resetTicksFor. Seconds come from dividing getTicksFor by
    /// secondDivisor.
    /// </summary>
    public void resetSecondsFor(string objectName)
    {
        resetTicksFor(objectName);    
    }

    /// <summary>
    /// Returns 0 for a name that was never reset, otherwise the ticks since the reset. Three
    /// seconds after a reset that is 30,000,000, or 3 after dividing by secondDivisor.
    /// </summary>
    public long getTicksFor(string objectName) {
        string objectTime = PlayerPrefs.GetString(objectName + "SetTime");
        long deltaTime = 0;
        if (objectTime == string.Empty)
        {
            return deltaTime;
        }
        else {
            deltaTime = long.Parse(objectTime);
            return (System.DateTime.Now.Ticks - deltaTime);
        }
    }
}
