/*
 * Shows the level-up popup, a child named UpgradeComplete of the main NewPaTa panel. It compares
 * the previous and new level's configs for one PataExpType. Show is static: it finds the instance,
 * resets its transform, pushes it through UIManager, fills the labels and activates it. The close
 * button is wired only 1.5 seconds later by waitClose and unwired again on close, so every showing
 * has that delay before it can be dismissed.
 */
using UnityEngine;
using System.Collections;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using SOLMEREN.NewPaTa;
using Msg;

namespace SOLMEREN.NewPaTa
{
    public class UpLevel : BasePanel
    {
        public GameObject ButtonClose;

        public GameObject item;

        public GameObject level;


        public GameObject label1;
        public GameObject label2;
        public GameObject num1;
        public GameObject num2;


        void Start()
        {

        }
        public static void Show(PataExpType type, int level)
        {
            UpLevel upLevel = Singleton<NewPaTaController>.Instance.mNewPaTaPanel.transform.Find("UpgradeComplete").GetComponent<UpLevel>();
            upLevel.transform.localPosition = Vector3.zero;
            upLevel.transform.localScale = Vector3.one;
            upLevel.transform.localEulerAngles = Vector3.zero;
            UIManager.GetInstance.OnlyPushBasePanel(upLevel);
            // Icon sprite is 0 followed by the numeric type.
            upLevel.item.GetComponent<UISprite>().spriteName = "0" + ((int)type).ToString();
            upLevel.level.GetComponent<UILabel>().text = level.ToString();
            // level is the new level; currCfg is the one its LastLevel names. The rows read old →
            // new, so CD 3000 and 2500 shows 3→2.5.
            Cfg_PataSkillMore nextCfg = Singleton<NewPaTaModel>.Instance.GetCfgByExp(level, type);
            Cfg_PataSkillMore currCfg = Singleton<NewPaTaModel>.Instance.GetCfgByExp(nextCfg.LastLevel, type);

            upLevel.label1.GetComponent<UILabel>().text = "冷却时间：";
            upLevel.num1.GetComponent<UILabel>().text = (float)currCfg.CD / 1000f + "→" + (float)nextCfg.CD / 1000f;
            upLevel.label2.GetComponent<UILabel>().text = Singleton<NewPaTaModel>.Instance.GetDescByType(currCfg.Type);
            upLevel.num2.GetComponent<UILabel>().text = currCfg.Para + "→" + nextCfg.Para;

            // For PataHJ the first row shows the level change instead of cooldown. The second row
            // is the same for every type.
            if ((int)type != (int)global::Msg.PataExpType.PataHJ)
            {

            }
            else
            {
                upLevel.label1.GetComponent<UILabel>().text = "幻境等级：";
                upLevel.num1.GetComponent<UILabel>().text = currCfg.Level + "→" + nextCfg.Level;
            }

            upLevel.gameObject.SetActive(true);

            // Runs on upLevel, since this static method has no instance of its own.
            upLevel.StartCoroutine(upLevel.waitClose());
        }

        private IEnumerator waitClose()
        {
            yield return new WaitForSeconds(1.5f);
            UIEventListener.Get(ButtonClose).onClick = OnClose;
        }

        private void OnClose(GameObject go)
        {
            // Unwiring here means the next Show again waits the full delay before a click can
            // close.
            UIEventListener.Get(ButtonClose).onClick = null;
            UIManager.GetInstance.CloseWin(this, true);
        }
    }
}
