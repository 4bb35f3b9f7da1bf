using UnityEngine;

namespace SOLMEREN.NewPaTa
{
    /// <summary>
    /// The story/boss intro shown before a boss stage (StoryModeInGame) or the first dungeon wave
    /// (DuoRenPanel). Its start button begins the boss trial (StartBossReq); elsewhere it only
    /// closes, and the controllers hide it in CloseChallengeMission.
    /// </summary>
    public class StoryPanel : MonoBehaviour
    {
        public GameObject BeginBtu;

        public void Show()
        {
            gameObject.SetActive(true);
            UIEventListener.Get(BeginBtu).onClick = OnClick_Begin;
        }

        private void OnClick_Begin(GameObject go)
        {
            if (Game.GetOne().GetGameType() == GameType.NewPaTa_BossModel)
            {
                Singleton<StoryModeNet>.Instance.Send_StartBossReq();
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
