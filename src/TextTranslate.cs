/*
 * Fills each configured Text with the in-game string that the game database returns for its key,
 * once at Start; ChangeKeyAt only swaps a stored key, so it changes the shown text only if called
 * before Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextTranslate : MonoBehaviour
{

    [SerializeField]
    private TranslatableText[] translatableObjects;

    #region Unity Functions

    protected void Start()
    {
        for(int i = 0; i < translatableObjects.Length; i++)
        {
            translatableObjects[i].textObject.text = GameControll.instance.dataBase.getInGameText(translatableObjects[i].dbkey);
        }
    }

    #endregion

    public void ChangeKeyAt(int index, string key)
    {
        // Index must lie within the serialized array, or this throws.
        translatableObjects[index].dbkey = key;
    }

    [System.Serializable]
    public struct TranslatableText
    {
        public Text textObject;
        public string dbkey;
    }
}
