/*
 * Lobby panel for the classic rooms. Every room button shares selectGame, which reads the room's
 * GameInfo.gameType. enterGame then records the type and this panel as the one for the hall to
 * reopen. On Start, if Game reports that the last recorded room type must be re-entered, entry is
 * queued after 0.2 seconds. OnEnable rearranges the room icons according to the player's highest
 * cannon multiplier.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;


namespace Demo.Common.View
{
public class JingDianPanel : MonoBehaviour
{
	public GameObject ButtonBack;
    public GameObject ButtonXinShou;
    public GameObject ButtonChuJi;
    public GameObject ButtonGaoJi;
    public GameObject ButtonBossDaoDan;
    public GameObject ButtonBoss;
    public GameObject ButtonJiJia;
    public GameObject ButtonJuLong;

    public Transform Game2Transform;
    public Transform Game3Transform;
    public Transform Game1Transform;

	    
	    
    // Use this for initialization

	void Start()
	{		
		UIEventListener.Get(ButtonBack).onClick = onBack;        
        UIEventListener.Get(ButtonXinShou).onClick = selectGame;
        UIEventListener.Get(ButtonChuJi).onClick = selectGame;
        UIEventListener.Get(ButtonGaoJi).onClick = selectGame;
        UIEventListener.Get(ButtonBossDaoDan).onClick = selectGame;
        UIEventListener.Get(ButtonBoss).onClick = selectGame;
        UIEventListener.Get(ButtonJiJia).onClick = selectGame;
        UIEventListener.Get(ButtonJuLong).onClick = selectGame;
        // lastGameType is stored as an int and cast to GameType for the check.
        if(Game.GetOne().isNeedEnterRoom((GameType)HallController.lastGameType))
        {
            GlobalTaskQueue.AddTask(()=> { enterGame(HallController.lastGameType); }, 0.2f);           
        } 
	}
     void OnEnable()
    {
        // At 30 or above, the beginner room hides, JuLong appears, GaoJi moves to slot 2 and ChuJi
        // to slot 1. Below 30, ChuJi sits in slot 2 and GaoJi in slot 3.
        if(Model.UserInfo.MyCurrentMaxPaoBeishu >= 30)
        {
           SetIconTransform();
        }
        else
        {
            ResetIconTransform();
        }
    }

     void ResetIconTransform()
     {
        ButtonXinShou.SetActive(true);
        ButtonJuLong.SetActive(false);
        ButtonChuJi.transform.parent = this.Game2Transform;
        ButtonGaoJi.transform.parent = this.Game3Transform;
        // Changing parent keeps the world position, so localPosition is zeroed to snap each button
        // onto its slot.
        ButtonChuJi.transform.localPosition = Vector3.zero;
        ButtonGaoJi.transform.localPosition = Vector3.zero;         
     }

     void SetIconTransform()
     {
        ButtonXinShou.SetActive(false);
        ButtonGaoJi.transform.parent = this.Game2Transform;
        ButtonGaoJi.transform.localPosition = Vector3.zero;
        ButtonChuJi.transform.parent = this.Game1Transform;
        ButtonChuJi.transform.localPosition = Vector3.zero;
        ButtonJuLong.SetActive(true);
     }

    void onBack(GameObject go)
    {
        HallController.GetOne().ShowMainPanel();
    }

    void selectGame(GameObject go)
    {
        // A manual pick clears any recorded game id before entering.
        HallController.lastGameId = 0;
        // Every wired button needs a GameInfo component, or this dereference fails.
        enterGame(go.GetComponent<GameInfo>().gameType);
    }

    void enterGame(int gameType)
    {
        GameListPanel.enterGame(gameType);
        HallController.needShowPanel = ShowPanel.ShowPanel_JingDian;
        HallController.lastGameType = gameType;
    }
}
}
