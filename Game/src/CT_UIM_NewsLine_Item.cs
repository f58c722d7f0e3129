/*
 * Holds one news line's Text and sets it to a given message.
 */
using UnityEngine;
using UnityEngine.UI;

public class CT_UIM_NewsLine_Item : MonoBehaviour {
    public Text txtNews;

    public void SetNews(string msg) {
        txtNews.text = msg;
    }
}
