// Stand-in for ShareBunch, an Android share-sheet plugin: ShareText prints the text it would hand to
// the share sheet.
using UnityEngine;

public class ShareBunch
{
    static readonly ShareBunch instance = new ShareBunch();

    public static ShareBunch GetInstance() => instance;

    public void ShareText(string text) => Debug.Log("share sheet: " + text);
}
