/*
 * Tags a block with the kind of win-condition object it is, through a single serialized enum
 * field.
 */
using UnityEngine;
public class blockWinCondition : MonoBehaviour
{
    /// <summary>
    /// Unity stores serialized enums as their integer values, so inserting or reordering members
    /// shifts what existing scenes and prefabs hold; new members belong at the end.
    /// </summary>
    public enum winConditionType
    {
        bubble,
        ball,
        brick,
        jail,
        ice,
        princes,
        colorBrick,
        alcancia,
        bomb,
        bbomb,
        bchameleon,
        randBlock,
        randObject,
        toaster,
        voodieJail,
        poolColor,
        pool8,
        iceGenerator,
        sewingMachine,
        sandClock,
        secuencer,
        randomSecuencer,
        magnet,
        matcher,
        voodieBallon,
        voodieBallonGenerator,
        randBObject,
        flyingVoodie,
        blockGenerator,
        star,
        voodie,
		mole,
		clam,
		target,
		jelly,
        ufo,
        curtain,
        honeyComb,
        lightSerie
    }

    public winConditionType typeWinCondition;

    // Use this for initialization
    void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
