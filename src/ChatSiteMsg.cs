/*
 * Shows a chat bubble over a seat for eight seconds. Start stores this component's GameObject in a
 * static field, and the static showSiteChat routes each message through that field. Calls made
 * before any Start has run are dropped silently.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib;
using Demo.Common.View;
using Demo.Common.Model;
/// <summary>
/// 座位消息
/// </summary>
public class ChatSiteMsg : MonoBehaviour {
	public GameObject[] siteChat;
	private static GameObject instance=null;

	// Use this for initialization
	void Start () {
        instance = gameObject;
    }
    

    public static void showSiteChat(int site, string msg)
    {
        if (instance != null)
        {
            instance.GetComponent<ChatSiteMsg>().doShowSiteChat(site, msg);
        }
    }

    private void doShowSiteChat(int site, string msg)
    {
  
        // A seat index at or beyond the number of configured bubbles is ignored.
        if (siteChat.Length > site)
        {

            siteChat[site].transform.Find("Content").GetComponent<UILabel>().text = msg;
            // The background is sized to the text plus padding of 40 in width and 24 in height, so
            // a 100x20 label gets a 140x44 bubble.
            siteChat[site].transform.Find("Bg").GetComponent<UISprite>().width = siteChat[site].transform.Find("Content").GetComponent<UILabel>().width + 40;
            siteChat[site].transform.Find("Bg").GetComponent<UISprite>().height = siteChat[site].transform.Find("Content").GetComponent<UILabel>().height + 24;

            StartCoroutine(ShowAndLateHide(siteChat[site]));
        }

    }

	private IEnumerator ShowAndLateHide(GameObject go){
		go.SetActive (true);
		yield return new WaitForSeconds(8f);
		go.SetActive (false);
	}

}
