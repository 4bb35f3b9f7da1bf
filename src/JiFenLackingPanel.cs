/*
 * Shows a panel through Show and hides it again when BtnClose or BtnKnow is clicked.
 */
using UnityEngine;

public class JiFenLackingPanel : BasePanel {
    public GameObject BtnClose;
    public GameObject BtnKnow;

    public JiFenLackingPanel() { }

    void Start()
    {
        // Both buttons share OnClose, which only deactivates this GameObject.
        UIEventListener.Get(BtnClose).onClick = OnClose;
        UIEventListener.Get(BtnKnow).onClick = OnClose;
    }

    public void Show() {
        gameObject.SetActive(true);
    }

    void OnClose(GameObject go) {
        gameObject.SetActive(false);
    }

}
