/*
 * Runs the ZaDan round. Show builds one buff row per ZaDan config entry and ten clickable JinDan
 * clones, and each click sends that clone's position to the server. ZaDanSuccessShow locks every
 * clone, reveals the chosen one after 0.6 seconds, lights its buff icons and refreshes the labels.
 * After the same delay it unlocks the unopened clones, unless the model says smashing has stopped.
 * Position and open flag live in a JinDanState stored on each clone through GameObjectData.
 */
using UnityEngine;
using System.Collections;
using GalveDor;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using System.Collections.Generic;
using SOLMEREN.Common.View;

namespace SOLMEREN.DaoDanDuoBao
{
    public class DuoBaoZaDanPanel : BasePanel
    {
        public GameObject buffItem;
        public GameObject jinDanItem;
        public GameObject btnSubmit;
        public GameObject btnReset;

        public UILabel remainTimes;
        public UILabel jiFenNum;
        public UILabel ziDanNum;

        /// <summary>
        /// Show fills these lists; results, resets and collider changes reach each clone through
        /// them.
        /// </summary>
        private List<GameObject> lstJinDanClones = new List<GameObject>();
        private List<GameObject> lstLeftBuffClones = new List<GameObject>();


        void Start()
        {
            UIEventListener.Get(btnSubmit).onClick = OnSubmit;
            UIEventListener.Get(btnReset).onClick = OnReset;
        }

        public void Show()
        {
            buffItem.SetActive(false);
            List<Cfg_DaoDanDuoBao_ZaDan> lstZaDan = Singleton<CfgData>.Instance.Cfg_DaoDanDuoBao_ZaDans;
            foreach (Cfg_DaoDanDuoBao_ZaDan cfgZaDan in lstZaDan)
            {
                GameObject clone = GameObject.Instantiate(buffItem) as GameObject;
                clone.transform.SetParent(buffItem.transform.parent);
                clone.transform.localScale = Vector3.one;
                clone.transform.localEulerAngles = Vector3.zero;
                clone.transform.localPosition = new Vector3(0f, 0f, 0f);
                clone.SetActive(true);
                // ExtraRate is divided by 100 in integer math, so 1550 shows as 15% and anything
                // under 100 shows as 0%.
                clone.transform.Find("Label").GetComponent<UILabel>().SetText("初始积分和子弹额外加成" + cfgZaDan.ExtraRate / 100 + "%");
                string iconName = Singleton<CfgModel>.Instance.GetCfgItem(cfgZaDan.ItemId).PicID.ToString();
                clone.transform.Find("Icons/Icon1").GetComponent<UISprite>().spriteName = iconName;
                clone.transform.Find("Icons/Icon2").GetComponent<UISprite>().spriteName = iconName;
                clone.transform.Find("Icons/Icon3").GetComponent<UISprite>().spriteName = iconName;
                // ZaDanShowLight matches this stored config ID against the id of the smashed
                // result.
                GameObjectData.Get(clone).SetValue(cfgZaDan.ID);
                lstLeftBuffClones.Add(clone);
            }
            // The templates stay inactive and only clones show. repositionNow asks the parent
            // UIGrid to lay out the new children.
            buffItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;

            jinDanItem.SetActive(false);
            // Creates ten clones with positions 1 to 10. The position, not the list index, is what
            // gets sent to the server.
            for (int i = 0; i < 10; i++)
            {
                GameObject clone = GameObject.Instantiate(jinDanItem) as GameObject;
                clone.transform.SetParent(jinDanItem.transform.parent);
                clone.transform.localScale = Vector3.one;
                clone.transform.localEulerAngles = Vector3.zero;
                clone.transform.localPosition = new Vector3(0f, 0f, 0f);
                clone.SetActive(true);
                JinDanState jindan = new JinDanState();
                jindan.position = i + 1;
                jindan.openState = false;
                GameObjectData.Get(clone).SetValue(jindan);
                UIEventListener.Get(clone).onClick = ZaDanOperation;
                lstJinDanClones.Add(clone);
            }
            jinDanItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            //重玩消耗
            btnReset.transform.Find("NeedNum").GetComponent<UILabel>().SetText("x" + Singleton<DaoDanDuoBaoModel>.Instance.resetCostNum.ToString());
            btnReset.transform.Find("NeedNum/Icon").GetComponent<UISprite>().spriteName = Singleton<CfgModel>.Instance.GetCfgItem(Singleton<DaoDanDuoBaoModel>.Instance.resetNeedMoneyId).PicID.ToString();
            SetZaDanInfo();
        }

        /// <summary>
        /// 设置积分及剩余次数的文字显示
        /// </summary>
        public void SetZaDanInfo()
        {
            jiFenNum.SetText(Singleton<DaoDanDuoBaoModel>.Instance.curScore.ToString());
            ziDanNum.SetText(Singleton<DaoDanDuoBaoModel>.Instance.curBulletNum.ToString());
            remainTimes.SetText("剩余重玩次数:" + Singleton<DaoDanDuoBaoModel>.Instance.RemainTimes);
        }

        /// <summary>
        /// 开炸金蛋
        /// </summary>
        /// <param name="go"></param>
        private void ZaDanOperation(GameObject go)
        {
            JinDanState jinDan = (JinDanState)GameObjectData.Get(go).GetValue();
            Singleton<DaoDanDuoBaoNet>.Instance.SendDaoDanDuoBaoZaDanReq(jinDan.position);
            // Disables only the clicked collider, so a second click cannot send a duplicate
            // request before the result arrives.
            go.GetComponent<BoxCollider>().enabled = false;
        }

        /// <summary>
        /// 炸中返回结果
        /// </summary>
        /// <param name="id"></param>
        /// <param name="position"></param>
        internal void ZaDanSuccessShow(int id, int position)
        {
            // Locks every clone so no click goes out during the 0.6-second reveal.
            CloseAllBoxCollider(false);
            foreach (GameObject go in lstJinDanClones)
            {
                JinDanState jinDan = (JinDanState)GameObjectData.Get(go).GetValue();
                if (jinDan.position == position) //开对应的金蛋
                {
                    // The open flag is written back before the check below. The smashed clone and
                    // any opened earlier stay locked, and every other clone gets OpenBoxCollider.
                    jinDan.openState = true;
                    GameObjectData.Get(go).SetValue(jinDan);
                    go.transform.Find("ChuiZi").gameObject.SetActive(true);
                    StartCoroutine(ZaKaiJinDan(go, id));
                }
                //打不开的都刷新答案
                if (!jinDan.openState)
                {
                    StartCoroutine(OpenBoxCollider(go));
                }

            }
        }

        /// <summary>
        /// 砸开对应的金蛋
        /// </summary>
        /// <param name="go"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        IEnumerator ZaKaiJinDan(GameObject go, int id)
        {
            yield return new WaitForSeconds(0.6f);
            go.transform.Find("JinDan").gameObject.SetActive(false);
            go.transform.Find("ChuiZi").gameObject.SetActive(false);
            // The result id is a ZaDan config ID. The model maps it to an item ID, and that item's
            // picture is shown on the Icon child.
            int itemId = Singleton<DaoDanDuoBaoModel>.Instance.GetDaoDanDuoBaoZaDanById(id);
            UISprite showIcon = go.transform.Find("Icon/Icon").GetComponent<UISprite>();
            {
                Cfg_Item cfgItem = Singleton<CfgModel>.Instance.GetCfgItem(itemId);
                showIcon.spriteName = cfgItem.PicID.ToString();
            }
            go.transform.Find("Icon").gameObject.SetActive(true);
            // Lighting and the label refresh happen after the delay, so score and bullet numbers
            // change together with the reveal.
            ZaDanShowLight(id);
            SetZaDanInfo();
        }

        /// <summary>
        /// 砸蛋结果返回后间隔0.6秒再统一开放上面的碰撞盒，刷新砸蛋的答案
        /// </summary>
        /// <param name="go"></param>
        /// <returns></returns>
        IEnumerator OpenBoxCollider(GameObject go)
        {
            yield return new WaitForSeconds(0.6f);
            // Each unopened clone runs this separately. When smashing has stopped, the collider
            // stays off and a toast shows message 17001018 if GetIsBuffId is nonzero, or 17001019
            // if it is zero.
            if (!Singleton<DaoDanDuoBaoModel>.Instance.IsStopZaDan())
            {
                go.GetComponent<BoxCollider>().enabled = true;
            }
            else if (Singleton<DaoDanDuoBaoModel>.Instance.GetIsBuffId() != 0)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(17001018));
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(17001019));
            }
            
        }

        /// <summary>
        /// 关闭碰撞盒
        /// </summary>
        void CloseAllBoxCollider(bool state)
        {
            foreach (GameObject go in lstJinDanClones)
            {
                go.GetComponent<BoxCollider>().enabled = state;
            }
        }

        /// <summary>
        /// 炸中了点亮左边对应的积分 
        /// </summary>
        /// <param name="id"></param>
        void ZaDanShowLight(int id)
        {
            // The model's count for this id sets the stage to light. Count 1 lights Icon1, 2 adds
            // Icon2, and 3 adds Icon3 plus the row's own effect. Any other count lights nothing.
            int specialNum = Singleton<DaoDanDuoBaoModel>.Instance.GetNumByIdInDic(id);
            foreach (var leftBuffClone in lstLeftBuffClones)
            {
                int zaDanId = (int)GameObjectData.Get(leftBuffClone).GetValue();
                if (id == zaDanId)
                {
                    switch (specialNum)
                    {
                        case 1:
                            leftBuffClone.transform.Find("Icons/Icon1/effect").gameObject.SetActive(true);
                            break;
                        case 2:
                            leftBuffClone.transform.Find("Icons/Icon2/effect").gameObject.SetActive(true);
                            break;
                        case 3:
                            leftBuffClone.transform.Find("Icons/Icon3/effect").gameObject.SetActive(true);
                            leftBuffClone.transform.Find("effect").gameObject.SetActive(true);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        void OnSubmit(GameObject go)
        {
            // Re-enables firing in the model. Destroying the object then runs OnDestroy, which
            // does the rest of the cleanup.
            Singleton<DaoDanDuoBaoModel>.Instance.isCanFire = true;
            Destroy(gameObject);
        }

        void OnDestroy()
        {
            // Every destroy path, not only OnSubmit, clears the model's smashed list, releases the
            // controller's reference and closes the window.
            Singleton<DaoDanDuoBaoModel>.Instance.ClearLstAlreadyZaDan();
            Singleton<DaoDanDuoBaoController>.Instance.CancleDuoBaoZaDanPanel();
            UIManager.GetInstance.CloseWin(this);
        }

        /// <summary>
        /// 重玩炸蛋
        /// </summary>
        /// <param name="go"></param>
        void OnReset(GameObject go)
        {
            // Only sends the request. ResetSuccess resets the visuals when it is called.
            Singleton<DaoDanDuoBaoNet>.Instance.SendDaoDanDuoBaoZaDanResetReq();
        }

        public void ResetSuccess()
        {
            // Turns off all four effects on every buff row, since ZaDanShowLight may have lit any
            // of them.
            foreach (GameObject leftBuffClone in lstLeftBuffClones)
            {
                //重置积分消除
                leftBuffClone.transform.Find("Icons/Icon1/effect").gameObject.SetActive(false);
                leftBuffClone.transform.Find("Icons/Icon2/effect").gameObject.SetActive(false);
                leftBuffClone.transform.Find("Icons/Icon3/effect").gameObject.SetActive(false);
                leftBuffClone.transform.Find("effect").gameObject.SetActive(false);
            }
            // Returns each clone to its closed, clickable look, with openState written back as
            // false.
            foreach (GameObject go in lstJinDanClones)
            {
                go.GetComponent<BoxCollider>().enabled = true;
                go.transform.Find("Icon").gameObject.SetActive(false);
                go.transform.Find("JinDan").gameObject.SetActive(true);
                go.transform.Find("ChuiZi").gameObject.SetActive(false);
                JinDanState jinDan = (JinDanState)GameObjectData.Get(go).GetValue();
                jinDan.openState = false;
                GameObjectData.Get(go).SetValue(jinDan);
            }
            SetZaDanInfo();
        }
    }
}
