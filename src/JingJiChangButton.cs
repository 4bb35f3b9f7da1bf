/*
 * Opens the arena window when this button is clicked, unless the newbie guide check stops it, and
 * reports the click through UserCommitBtn. A static goTo lets other code trigger the same action
 * through the last started instance. Pressing the button squashes it vertically as feedback.
 */
using Demo.Buyu.Network;
using UnityEngine;
using Demo.Common.Network;

public class JingJiChangButton : MonoBehaviour
{
    private static GameObject instance = null;

    public GameObject WindowJingJiChang;

    void Start()
    {
        instance = this.gameObject;
        UIEventListener.Get(this.gameObject).onPress = onPressShowXiaoGuo;
        UIEventListener.Get(this.gameObject).onClick = this.goTo;

    }

    private void goTo(GameObject button)
    {
        // When newbieTips returns true, the click ends here and the window stays closed.
        if (Demo.Buyu.View.NewbieGuide.newbieTips()) return;
        WindowJingJiChang.SetActive(true);
		UserCommitBtn.CommitCheckBtn(CommitButtonType.ArenaBtn);
    }

	/// <summary>
	/// Does nothing until some JingJiChangButton has run Start.
	/// </summary>
	public static void goTo()
	{
		if (instance != null)
		{
			instance.GetComponent<JingJiChangButton>().goTo(null);
		}
	}

    public void onPressShowXiaoGuo(GameObject Button, bool isPressed)
    {
        if (isPressed)
        {
            Button.transform.localScale = new Vector3(1, 0.9f);
        }
        else
        {
            Button.transform.localScale = new Vector3(1, 1);
        }
    }
}
