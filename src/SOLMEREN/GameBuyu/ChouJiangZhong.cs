/*
 * Shows a lottery popup next to a player's cannon. Show places it at the cannon's near-up position
 * and stores the report. Start fills in the prize icon, name and count from the config for the
 * report's PrizeId. The close coroutine then waits DelaySeconds and switches from the label to the
 * award. It moves the award to the cannon's up position, glides it toward the cannon pit at speed
 * 200, and destroys it.
 */
using System.Collections;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using Msg;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class ChouJiangZhong : MonoBehaviour
    {
        /// <summary>
        /// Holds only the latest popup. Older popups still run and destroy themselves.
        /// </summary>
        public static GameObject instance = null;
        public GameObject LabelShow;
        public GameObject AwardItem;
        private ReportUserChouJiang choujiangInfo;
        public UISprite spriteImg;
        public UILabel labelNum;
        public UILabel labelName;

        private void Start()
        {
            LabelShow.SetActive(true);
            AwardItem.SetActive(false);

            //抽奖信息
            var info = Singleton<ChouJiangModel>.Instance.getCfgByPrizeId(choujiangInfo.PrizeId);

            spriteImg.spriteName = Singleton<CfgModel>.Instance.GetCfgItem(info.ItemId).PicID.ToString();
            labelName.text = Singleton<CfgModel>.Instance.GetCfgItem(info.ItemId).ItemName;
            labelNum.GetComponent<UILabel>().text = info.ItemNum.ToString();

            StartCoroutine(close());
        }

        private IEnumerator close()
        {
            yield return new WaitForSeconds(choujiangInfo.DelaySeconds);
            LabelShow.SetActive(false);
            AwardItem.SetActive(true);

            // The target is the cannon's pit position, offset by (960, 540) like the other
            // positions here.
            var pos = new Vector3((float)(Cannon.GetUserPao((uint)choujiangInfo.UserId).PitX - 960),
                (float)(Cannon.GetUserPao((uint)choujiangInfo.UserId).PitY - 540));
            transform.localPosition = Cannon.GetUserPao((uint)choujiangInfo.UserId).GetPaoUpPos() -
                                      new Vector3(960f, 540f);
            yield return new WaitForSeconds(1.0f);

            var args = new Hashtable();
            args.Add("x", pos.x);
            args.Add("y", pos.y);
            args.Add("isLocal", true);
            args.Add("easetype", iTween.EaseType.linear);
            args.Add("speed", 200);

            // Destroy comes one second after the move starts, whatever the distance. At 200 units
            // per second, the award covers at most about 200 units before it is removed.
            iTween.MoveTo(gameObject, args);
            yield return new WaitForSeconds(1.0f);

            Destroy(gameObject);
        }

        public static void Show(ReportUserChouJiang info)
        {
            var start =
                Cannon.GetUserPao((uint)info.UserId)
                    .GetPaoNearUpPos();
            var prefab = ResManager.Load(ResPrefabEnum.Buyu_ChouJiangZhong);
            instance = Instantiate(prefab) as GameObject;
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            // Uses the same (960, 540) offset as the coroutine, so every position this object
            // takes is in the same local frame.
            instance.transform.localPosition = start - new Vector3(960f, 540f);
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
            // The report is set before Unity calls Start, which reads it.
            instance.GetComponent<ChouJiangZhong>().choujiangInfo = info;
        }
    }
}
