/*
 * Shows or hides the guild boss icon at start, based on Game.instance.isCanShowGuildBoss, and
 * registers itself as the static Instance. Clicking it opens the guild boss panel.
 */
using SOLMEREN.Guild;
using SOLMEREN.Newbie;
using SOLMEREN.UserInfo;
using Msg;
using UnityEngine;

namespace SOLMEREN.TomorrowGift
{
    public class BtnGuildBoss : MonoBehaviour
    {
        public static BtnGuildBoss Instance;
        public GameObject GuildBossIcon;

        void Start()
        {
            if (Game.instance.isCanShowGuildBoss())
            {
                GuildBossIcon.SetActive(true);
            }
            else {
                GuildBossIcon.SetActive(false);
            }
            Instance = this;
            UIEventListener.Get(gameObject).onClick = OnSkill;
        }

        private void OnSkill(GameObject go)
        {
            // Newbie tips take priority and swallow the click.
            if (NewbieGuide.newbieTips())
                return;
            GuildBoss.Show();
        }
    }
}
