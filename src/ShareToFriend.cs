/*
 * Writes the assigned texture as a PNG to the temporary cache and opens the native share sheet; it
 * does nothing when no texture is set.
 */
using UnityEngine;

using System.IO;

public class ShareToFriend : MonoBehaviour {

    public Texture2D Sceenshot;

    public void sharePostCard() {
        if (Sceenshot != null) {
            GameControll.instance.ClearCache();
            string path = Path.Combine(Application.temporaryCachePath, "shared img.png");
            File.WriteAllBytes(path, Sceenshot.EncodeToPNG());
            new NativeShare().AddFile(path).SetSubject("WoolyBlast").SetText(GameControll.instance.dataBase.getInGameText("ShareC")).Share();
        }
    }
}
