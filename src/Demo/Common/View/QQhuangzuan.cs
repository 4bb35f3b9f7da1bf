/*
 * Runs a popup window with six tabs for reward packs, built on NGUI widgets. Static Show loads the
 * window prefab the first time, hides the main hall panel, marks the chosen tab with
 * setTypeButtonStatus and rebuilds the right-hand pane with showInfo. All tabs read the shared
 * static data, which setData replaces and setResult/setResult2 update after a claim request. Claim
 * buttons carry an int through GameObjectData that OnLingJiang or OnGetlzsjlb sends to the server,
 * and the reply redraws the window through Show. setStatus recomputes the static hasReward and
 * isHuangZuan flags after every data change, whether or not the window is open.
 */
using System.Collections.Generic;
using UnityEngine;

using Demo.Common.Network;
using Demo.Lib;
using Demo.Common.Model;

namespace Demo.Common.View
{
    public class QQhuangzuan : MonoBehaviour
    {
        /// <summary>
        /// Root object of the open window, or null when it is closed. Show creates it only when
        /// null, and OnCancel clears it so the next Show builds a fresh copy.
        /// </summary>
        public static GameObject instance = null;
        /// <summary>
        /// Shared by every instance and by the static handlers, so it survives closing the window.
        /// setData replaces it wholesale, while the result handlers change single fields in place.
        /// </summary>
        public static QQHuangZuanUserInfo data = new QQHuangZuanUserInfo();
        /// <summary>
        /// Tab index 1 to 6, set by setTypeButtonStatus and read by showInfo. Being static, it
        /// keeps the last tab, which setResult and setResult2 pass back to Show so a reply redraws
        /// the same tab.
        /// </summary>
        private static int currentType = 1;//当前类型选项
        public static bool isHuangZuan = false;//是否黄钻
        /// <summary>
        /// Set only by setStatus: true while any pack the data marks as available is still
        /// unclaimed.
        /// </summary>
        public static bool hasReward = false;//是否未领取礼包

        //按钮
        public GameObject back;
        public GameObject ButtonKaiTong;
        public GameObject Buttonlzxslb;//立即新手礼包
        public GameObject Buttonlzmrlb;//立即每日礼包
        public GameObject Buttonlzhhb;//立即豪华包
        public GameObject Buttonnflz;//年费领取
        public GameObject Buttonlztq;//特权介绍
        public GameObject Buttonlzsjlb;//黄钻会员等级礼包
        //四个箭头
        public GameObject Rightlibao;//新手礼包
        public GameObject Rightdescription;//特权介绍
        public GameObject Rightmeiri;//每日礼包
        public GameObject Rightshengji;//升级礼包
        //子项
        public GameObject libaoItem;
        public GameObject libaoSubmit;
        public GameObject libaoDesc;
        public GameObject libaoDescInfo;
        public GameObject descriptionKaiTong;
        //升级礼包
        public GameObject shengjiSubmit1;
        public GameObject shengjiSubmit2;
        public GameObject shengjiSubmit3;
        public GameObject shengjiSubmit4;
        public GameObject shengjiGetted1;
        public GameObject shengjiGetted2;
        public GameObject shengjiGetted3;
        public GameObject shengjiGetted4;
        //每日礼包
        public GameObject meiriItem;

        /// <summary>
        /// Rows cloned from meiriItem or libaoItem for the current tab. showInfo destroys and
        /// clears them before building the next tab, so stale rows never pile up.
        /// </summary>
        private List<GameObject> cloneGameObject = new List<GameObject>();

        /// <summary>
        /// Unity calls Start after Show has already finished its synchronous first draw. The
        /// listeners therefore attach on a later frame, and the hide of libaoDescInfo below also
        /// runs after the first showInfo.
        /// </summary>
        void Start()
        {
            //注册按键响应函数//
            UIEventListener.Get(this.back).onClick = this.OnCancel;
            UIEventListener.Get(this.ButtonKaiTong).onClick = this.OnKaiTong;
            UIEventListener.Get(this.descriptionKaiTong).onClick = this.OnGuanwang;
            UIEventListener.Get(this.Buttonlzxslb).onClick = this.Onlzxslb;
            UIEventListener.Get(this.Buttonlzmrlb).onClick = this.Onlzmrlb;
            UIEventListener.Get(this.Buttonlzhhb).onClick = this.Onlzhhb;
            UIEventListener.Get(this.Buttonnflz).onClick = this.Onnflz;
            UIEventListener.Get(this.Buttonlztq).onClick = this.Onlztq;
            UIEventListener.Get(this.Buttonlzsjlb).onClick = this.Onlzsjlb;

            // The description box opens on hover and toggles on click, so it can be reached with
            // or without a pointer.
            UIEventListener.Get(this.libaoDesc).onHover = this.OnlibaoDesc;
            UIEventListener.Get(this.libaoDesc).onClick = this.openlibaoDesc;

            libaoDescInfo.SetActive(false);
        }

        /// <summary>
        /// Returns null while the window is closed, so Show must create instance before it calls
        /// this.
        /// </summary>
        public static QQhuangzuan getOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<QQhuangzuan>();
            }
            return null;
        }

        /// <summary>
        /// Any type outside 2 to 6 falls to the default branch in both switches. For example,
        /// Show(9) marks the first tab and draws the NormalReward pack. When the window is already
        /// open, only the tab marks and the pane are redrawn.
        /// </summary>
        public static void Show(int type = 1)
        {
            if (instance == null)
            {
                // The hall panel is hidden only when the window is created, and OnCancel restores
                // it.
                HallController.HideMainPanel(true);

                GameObject prefab = ResManager.getOne().Load(ResKey.Common_Window_QQhuangzuan) as GameObject;
                instance = GameObject.Instantiate(prefab) as GameObject;
                // The window is attached under the resolution root found by path, and its local
                // transform is reset so it sits at the root's origin at full scale.
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;

                // The depth comes from PanelDepth and the sorting order is fixed at 400, which
                // places the window above other panels drawn at lower values.
                instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                instance.GetComponent<UIPanel>().sortingOrder = 400;
            }

            getOne().setTypeButtonStatus(type);
            getOne().showInfo();
        }

        
        /// <summary>
        /// First clears the "current" child of all six tab buttons, then turns on only the selected
        /// one, so exactly one tab is marked. It then sets each tab's icon_tishi child from data.
        /// </summary>
        void setTypeButtonStatus(int type)
        {
            currentType = type;

            //清空所有按钮状态
            this.Buttonlzxslb.transform.Find("current").gameObject.SetActive(false);
            this.Buttonlzmrlb.transform.Find("current").gameObject.SetActive(false);
            this.Buttonlzhhb.transform.Find("current").gameObject.SetActive(false);
            this.Buttonnflz.transform.Find("current").gameObject.SetActive(false);
            this.Buttonlztq.transform.Find("current").gameObject.SetActive(false);
            this.Buttonlzsjlb.transform.Find("current").gameObject.SetActive(false);

            switch(type)
            {
                case 2 :
                    this.Buttonlzmrlb.transform.Find("current").gameObject.SetActive(true);
                  break;
                case 3 :
                    this.Buttonlzhhb.transform.Find("current").gameObject.SetActive(true);
                  break;
                case 4 :
                    this.Buttonnflz.transform.Find("current").gameObject.SetActive(true);
                  break;
                case 5 :
                    this.Buttonlztq.transform.Find("current").gameObject.SetActive(true);
                  break;
                case 6 :
                    this.Buttonlzsjlb.transform.Find("current").gameObject.SetActive(true);
                  break;
                default :
                    this.Buttonlzxslb.transform.Find("current").gameObject.SetActive(true);
                  break;
            }

            //设置领取提示
            if(data.is_yellow == 1 && (!data.HZ_DailyRewardGet)){
                // All four pack markers here require is_yellow == 1 together with the matching
                // unclaimed flag.
                this.Buttonlzmrlb.transform.Find("icon_tishi").gameObject.SetActive(true);
            }else{
                this.Buttonlzmrlb.transform.Find("icon_tishi").gameObject.SetActive(false);
            }
            if(data.is_yellow == 1 && (!data.HZ_NormalRewardGet)){
                this.Buttonlzxslb.transform.Find("icon_tishi").gameObject.SetActive(true);
            }else{
                this.Buttonlzxslb.transform.Find("icon_tishi").gameObject.SetActive(false);
            }
            if(data.is_yellow == 1 && (!data.HZ_HighRewardGet)){
                this.Buttonlzhhb.transform.Find("icon_tishi").gameObject.SetActive(true);
            }else{
                this.Buttonlzhhb.transform.Find("icon_tishi").gameObject.SetActive(false);
            }
            if(data.is_yellow == 1 && (!data.HZ_YearRewardGet)){
                this.Buttonnflz.transform.Find("icon_tishi").gameObject.SetActive(true);
            }else{
                this.Buttonnflz.transform.Find("icon_tishi").gameObject.SetActive(false);
            }
            // HZ_LvlLibaoGet holds claimed level thresholds joined by '|'. IndexOf needs an exact
            // string match, so "5|10" splits into {"5","10"}, and a role at level 17 still sees
            // the marker because "15" is missing.
            string[] LvlLibaoGetArr = data.HZ_LvlLibaoGet.Split('|');
            bool lvllibao = false;
            if(data.is_yellow == 1){
                // Each threshold (5, 10, 15, 20) is checked on its own, and any single eligible,
                // unclaimed level is enough to set lvllibao. The role level is looked up again for
                // each check.
                if(UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 5 && System.Array.IndexOf(LvlLibaoGetArr,"5") == -1){
                    lvllibao = true;
                }
            }
            if(data.is_yellow == 1){
                if(UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 10 && System.Array.IndexOf(LvlLibaoGetArr,"10") == -1){
                    lvllibao = true;
                }
            }
            if(data.is_yellow == 1){
                if(UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 15 && System.Array.IndexOf(LvlLibaoGetArr,"15") == -1){
                    lvllibao = true;
                }
            }
            if(data.is_yellow == 1){
                if(UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 20 && System.Array.IndexOf(LvlLibaoGetArr,"20") == -1){
                    lvllibao = true;
                }
            }
            if(lvllibao){
                this.Buttonlzsjlb.transform.Find("icon_tishi").gameObject.SetActive(true);
            }else{
                this.Buttonlzsjlb.transform.Find("icon_tishi").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Clears the previous rows, hides the four right-hand panes and sets the ButtonKaiTong
        /// sprite from is_yellow. It then shows only the pane for currentType: tab 2 builds daily
        /// rows, 3, 4 and 1 go through showLibao, 5 shows the description pane, and 6 sets the four
        /// level slots.
        /// </summary>
        void showInfo()
        {
            for (int i=0; i<=getOne().cloneGameObject.Count-1; ++i)
            {
                //清除列表中的项
                GameObject.Destroy(getOne().cloneGameObject[i]);
            }
            // The destroyed objects are gone, but the list still holds their references, so it
            // must be cleared before new rows are added.
            cloneGameObject.Clear();

            this.Rightlibao.SetActive(false);
            this.Rightmeiri.SetActive(false);
            this.Rightdescription.SetActive(false);
            this.Rightshengji.SetActive(false);
            if(data.is_yellow == 1){
                ButtonKaiTong.GetComponent<UISprite>().spriteName = "huangzuan-1";
            }else{
                ButtonKaiTong.GetComponent<UISprite>().spriteName = "huangzuan-2";
            }
            switch(currentType)
            {
                // Tab 2 clones one meiriItem row per DailyReward item, stacking the rows 75 units
                // apart downward from the template. Row i uses the sprite "zuan-(i+1)-(i+1)", so
                // the third row reads "zuan-3-3".
                case 2 :
                    //创建列表
                    List<CommonItemNum> Daily = ArrayUtil.GetItemList(data.DailyReward);
                    for (int i=0; i<Daily.Count; i++)
                    {
                        GameObject item = GameObject.Instantiate(meiriItem) as GameObject;
                        item.transform.parent = this.meiriItem.transform.parent;
                        item.transform.localPosition = new Vector3(this.meiriItem.transform.localPosition.x, this.meiriItem.transform.localPosition.y - i*75, 0);
                        item.transform.localEulerAngles = Vector3.zero;
                        item.transform.localScale = new Vector3(1, 1, 1);
                        // After the first draw the template is inactive and each clone copies that
                        // state, so every clone has to be switched on here.
                        item.SetActive(true);
                        cloneGameObject.Add(item);

                        item.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "zuan-"+(i+1)+"-"+(i+1);
                        ItemInfo _iteminfo = Items.getItemById(Daily[i].itemId);
                        // An ID above 0 means the item was found. Otherwise the row keeps its
                        // level sprite but hides its image and count.
                        if(_iteminfo.ID > 0)
                        {
                            item.transform.Find("img").GetComponent<UISprite>().spriteName = _iteminfo.ImgID+"";
                            item.transform.Find("num").GetComponent<UILabel>().text = _iteminfo.Name+" x"+Daily[i].itemNum;
                        }
                        else
                        {
                            item.transform.Find("img").gameObject.SetActive(false);
                            item.transform.Find("num").gameObject.SetActive(false);
                        }
                        // Only the row whose position (i+1) equals yellow_level can be claimed.
                        // With yellow_level 3, row i=2 shows its button, or the yiling child once
                        // claimed, and every other row hides both.
                        if(data.yellow_level == (i+1) && data.is_yellow == 1){
                            if(data.HZ_DailyRewardGet){
                                item.transform.Find("ButtonSubmit").gameObject.SetActive(false);
                            }else{
                                item.transform.Find("yiling").gameObject.SetActive(false);
                                // The value 1 is the pack type OnLingJiang sends, and setResult
                                // maps reasonCode 1 back to HZ_DailyRewardGet.
                                GameObjectData.Get(item.transform.Find("ButtonSubmit").gameObject).SetValue(1);
                                UIEventListener.Get(item.transform.Find("ButtonSubmit").gameObject).onClick = this.OnLingJiang;
                            }
                        }else{
                            item.transform.Find("ButtonSubmit").gameObject.SetActive(false);
                            item.transform.Find("yiling").gameObject.SetActive(false);
                        }
                    }
                    // The template is hidden after cloning so only the clones show. It stays the
                    // clone source for later draws.
                    meiriItem.SetActive(false);
                    this.Rightmeiri.SetActive(true);
                  break;
                case 3 :
                    // Tabs 3, 4 and the default tab share the libao pane. Each passes its pack
                    // string, its own eligibility flag, its claimed flag, the tip text and the
                    // type code (3, 4 or 2) that setResult expects back.
                    showLibao(data.HighReward, data.is_high_yellow==1, data.HZ_HighRewardGet, "开通黄钻豪华版即可领取本礼包！", 3);
                  break;
                case 4 :
                    showLibao(data.YearReward, data.is_year_yellow==1, data.HZ_YearRewardGet, "开通年费黄钻即可领取本礼包！", 4);
                  break;
                case 5 :
                    this.Rightdescription.SetActive(true);
                  break;
                case 6 :
                    // Each of the four slots maps to a level threshold (slot 1 to 5, slot 2 to 10,
                    // slot 3 to 15, slot 4 to 20). A slot shows its submit button only when
                    // is_yellow == 1, the role has reached the level and the level is not in the
                    // claimed list. It shows its claimed marker when the level is already listed,
                    // and hides both otherwise.
                    string[] LvlLibaoGetArr = data.HZ_LvlLibaoGet.Split('|');
                    if(data.is_yellow == 1){
                        if(UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 5){
                            if(System.Array.IndexOf(LvlLibaoGetArr,"5") == -1){
                                this.shengjiSubmit1.SetActive(true);
                                this.shengjiGetted1.SetActive(false);
                                // The threshold stored on the button is the level OnGetlzsjlb
                                // sends, and setResult2 appends the reply's reasonCode to
                                // HZ_LvlLibaoGet.
                                GameObjectData.Get(shengjiSubmit1).SetValue(5);
                                UIEventListener.Get(shengjiSubmit1).onClick = this.OnGetlzsjlb;
                            }else{
                                this.shengjiSubmit1.SetActive(false);
                                this.shengjiGetted1.SetActive(true);
                            }
                        }else{
                            this.shengjiSubmit1.SetActive(false);
                            this.shengjiGetted1.SetActive(false);
                        }
                    }else{
                        this.shengjiSubmit1.SetActive(false);
                        this.shengjiGetted1.SetActive(false);
                    }
                    if(data.is_yellow == 1){
                        if(UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 10){
                            if(System.Array.IndexOf(LvlLibaoGetArr,"10") == -1){
                                this.shengjiSubmit2.SetActive(true);
                                this.shengjiGetted2.SetActive(false);
                                GameObjectData.Get(shengjiSubmit2).SetValue(10);
                                UIEventListener.Get(shengjiSubmit2).onClick = this.OnGetlzsjlb;
                            }else{
                                this.shengjiSubmit2.SetActive(false);
                                this.shengjiGetted2.SetActive(true);
                            }
                        }else{
                            this.shengjiSubmit2.SetActive(false);
                            this.shengjiGetted2.SetActive(false);
                        }
                    }else{
                        this.shengjiSubmit2.SetActive(false);
                        this.shengjiGetted2.SetActive(false);
                    }
                    if(data.is_yellow == 1){
                        if(UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 15){
                            if(System.Array.IndexOf(LvlLibaoGetArr,"15") == -1){
                                this.shengjiSubmit3.SetActive(true);
                                this.shengjiGetted3.SetActive(false);
                                GameObjectData.Get(shengjiSubmit3).SetValue(15);
                                UIEventListener.Get(shengjiSubmit3).onClick = this.OnGetlzsjlb;
                            }else{
                                this.shengjiSubmit3.SetActive(false);
                                this.shengjiGetted3.SetActive(true);
                            }
                        }else{
                            this.shengjiSubmit3.SetActive(false);
                            this.shengjiGetted3.SetActive(false);
                        }
                    }else{
                        this.shengjiSubmit3.SetActive(false);
                        this.shengjiGetted3.SetActive(false);
                    }
                    if(data.is_yellow == 1){
                        if(UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 20){
                            if(System.Array.IndexOf(LvlLibaoGetArr,"20") == -1){
                                this.shengjiSubmit4.SetActive(true);
                                this.shengjiGetted4.SetActive(false);
                                GameObjectData.Get(shengjiSubmit4).SetValue(20);
                                UIEventListener.Get(shengjiSubmit4).onClick = this.OnGetlzsjlb;
                            }else{
                                this.shengjiSubmit4.SetActive(false);
                                this.shengjiGetted4.SetActive(true);
                            }
                        }else{
                            this.shengjiSubmit4.SetActive(false);
                            this.shengjiGetted4.SetActive(false);
                        }
                    }else{
                        this.shengjiSubmit4.SetActive(false);
                        this.shengjiGetted4.SetActive(false);
                    }
                    this.Rightshengji.SetActive(true);
                  break;
                default :
                    showLibao(data.NormalReward, data.is_yellow==1, data.HZ_NormalRewardGet, "开通黄钻即可领取本礼包！", 2);
                  break;
            }
        }

        /// <summary>
        /// Lays the pack items out in one horizontal row 200 units apart, centered on the template.
        /// The x position is baseX - (n-1)*100 + i*200, so three items sit at -200, 0 and +200. It
        /// then sets the shared libaoSubmit button to one of three states and writes tips into the
        /// description box.
        /// </summary>
        void showLibao(string Reward, bool canGet, bool Getted, string tips, int RewardType)
        {
            //创建列表
            List<CommonItemNum> Normal = ArrayUtil.GetItemList(Reward);
            // An empty or unparsable pack string gives no rows. The button and tip are still set
            // below.
            for (int i=0; i<Normal.Count; i++)
            {
                GameObject item = GameObject.Instantiate(libaoItem) as GameObject;
                item.transform.parent = this.libaoItem.transform.parent;
                // A single item gets an offset of 0 and lands exactly on the template's position.
                item.transform.localPosition = new Vector3(this.libaoItem.transform.localPosition.x-(Normal.Count-1)*100+i*200, this.libaoItem.transform.localPosition.y, 0);
                item.transform.localEulerAngles = Vector3.zero;
                item.transform.localScale = new Vector3(1, 1, 1);
                item.SetActive(true);
                cloneGameObject.Add(item);

                ItemInfo _iteminfo = Items.getItemById(Normal[i].itemId);
                if(_iteminfo.ID > 0)
                {
                    item.transform.Find("img").GetComponent<UISprite>().spriteName = _iteminfo.ImgID+"";
                    item.transform.Find("num").GetComponent<UILabel>().text = Normal[i].itemNum+"";
                }
                else
                {
                    item.transform.Find("img").gameObject.SetActive(false);
                    item.transform.Find("num").gameObject.SetActive(false);
                }
            }
            libaoItem.SetActive(false);
            if(canGet && !Getted){
                //可领取
                libaoSubmit.GetComponent<BoxCollider>().enabled = true;
                // Claimable state: the collider is on and RewardType is stored for OnLingJiang.
                // Because the handler is reassigned on each draw, the click always sends the type
                // of the tab currently shown.
                libaoSubmit.GetComponent<UIButton>().normalSprite = "anniu-xiaohuang";
                libaoSubmit.transform.Find("Label").GetComponent<UILabel>().text = "领取";
                GameObjectData.Get(libaoSubmit).SetValue(RewardType);
                UIEventListener.Get(libaoSubmit).onClick = this.OnLingJiang;
            }else if(canGet && Getted){
                //已经领取
                libaoSubmit.GetComponent<BoxCollider>().enabled = false;
                // Claimed state and not-eligible state both turn the collider off so clicks are
                // ignored. They differ only in the label text.
                libaoSubmit.GetComponent<UISprite>().spriteName = "anniu-hui";
                libaoSubmit.transform.Find("Label").GetComponent<UILabel>().text = "已领取";
            }else{
                libaoSubmit.GetComponent<BoxCollider>().enabled = false;
                libaoSubmit.GetComponent<UISprite>().spriteName = "anniu-hui";
                libaoSubmit.transform.Find("Label").GetComponent<UILabel>().text = "领取";
            }
            libaoDescInfo.transform.Find("Content").GetComponent<UILabel>().text = tips;
            this.Rightlibao.SetActive(true);
        }

        void openlibaoDesc(GameObject go)
        {
            // The click toggles the box, while the hover handler below sets it directly from the
            // hover state.
            if(this.libaoDescInfo.activeSelf){
                this.libaoDescInfo.SetActive(false);
            }else{
                this.libaoDescInfo.SetActive(true);
            }
        }
        void OnlibaoDesc(GameObject go, bool state)
        {
            if(state){
                this.libaoDescInfo.SetActive(true);
            }else{
                this.libaoDescInfo.SetActive(false);
            }
        }
        /// <summary>
        /// Restores the hall panel, then clears instance before destroying the window. The cloned
        /// rows are children of the window, so they are destroyed with it.
        /// </summary>
        void OnCancel(GameObject button)
        {
            HallController.HideMainPanel(false);
            instance = null;
            GameObject.Destroy(this.gameObject);
        }

        /// <summary>
        /// The tab handlers call static Show with their index. Since instance is already set, Show
        /// only redraws and creates nothing.
        /// </summary>
        void Onlzxslb(GameObject button)
        {
            Show(1);
        }
        void Onlzmrlb(GameObject button)
        {
            Show(2);
        }
        void Onlzhhb(GameObject button)
        {
            Show(3);
        }
        void Onnflz(GameObject button)
        {
            Show(4);
        }
        void Onlztq(GameObject button)
        {
            Show(5);
        }
        void Onlzsjlb(GameObject button)
        {
            Show(6);
        }
        void OnKaiTong(GameObject button)
        {
        }
        /// <summary>
        /// Logs the page address, then opens it outside the game through Application.OpenURL.
        /// </summary>
        void OnGuanwang(GameObject button)
        {
            //打开新窗口 
            string url = "http://vip.qzone.qq.com/?ADTAG=VIP.WEB.RRBY";
            SOLMEREN.Lib.YLog.Log("黄钻官网url"+url);
            Application.OpenURL(url);
        }
        void OnLingJiang(GameObject button)
        {
            //发送领取礼包  
            int type = (int)GameObjectData.Get(button).Data;
            // Data must be the boxed int stored by SetValue (1 to 4). The reply comes back through
            // setResult, which updates data and redraws.
            PackSender.Send_CMD_QQ_HUANGZUAN_GETLIBAO_REQ(type);
        }
        void OnGetlzsjlb(GameObject button)
        {
            //发送领取礼包
            int lvl = (int)GameObjectData.Get(button).Data;
            // Sends the level threshold (5, 10, 15 or 20) stored on the slot button. The reply
            // comes back through setResult2.
            PackSender.Send_CMD_QQ_HUANGZUAN_GETLIBAO_EXPLVL_REQ(lvl);
        }

        //设置数据
        public static void setData(QQHuangZuanUserInfo dataTmp)
        {
            // Replaces the shared data and refreshes the static flags, but does not redraw an open
            // window. Callers can use it before the window has ever been shown.
            data = dataTmp;
            setStatus();
        }
        //领取礼包返回结果
        public static void setResult(ResultResponse dataTmp)
        {
            // Only reasonCode values 1 to 4 change a claimed flag, and any other code on success
            // leaves data as it was. Show runs afterward in every case, and if the window is
            // closed it opens it again on currentType.
            if(!dataTmp.isSuccessed)
            {
                // The toast only reports the failure; no flag is set, and Show then redraws the tab.
                MessageToast.Show(dataTmp.reason, MessageToast.speed.normal, "[73BDEE]");
            }
            else
            {
            if(dataTmp.reasonCode == 1){
                data.HZ_DailyRewardGet = true;
            }
            if(dataTmp.reasonCode == 2){
                data.HZ_NormalRewardGet = true;
            }
            if(dataTmp.reasonCode == 3){
                data.HZ_HighRewardGet = true;
            }
            if(dataTmp.reasonCode == 4){
                data.HZ_YearRewardGet = true;
            }
            }

            setStatus();
            Show(currentType);
        }
        //领取黄钻会员等级礼包返回结果
        public static void setResult2(ResultResponse dataTmp)
        {
            // On failure only a toast is shown. Like setResult, this also runs Show afterward,
            // which reopens the window if it was closed.
            if(!dataTmp.isSuccessed)
            {
                MessageToast.Show(dataTmp.reason, MessageToast.speed.normal, "[73BDEE]");
            }else{
                // Appends the granted level to the claimed list, so "5" becomes "5|10" after a
                // level-10 reply. An empty list gives "|10", whose empty first part never matches
                // a threshold.
                data.HZ_LvlLibaoGet = data.HZ_LvlLibaoGet+"|"+dataTmp.reasonCode;
            }
            setStatus();
            Show(currentType);
        }

        //检测状态
        static void setStatus()
        {
            // Repeats the level-threshold test from setTypeButtonStatus without touching the UI,
            // so hasReward stays current while the window is closed.
            string[] LvlLibaoGetArr = data.HZ_LvlLibaoGet.Split('|');
            bool lvllibao = false;
            if(data.is_yellow == 1){
                if(UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 5 && System.Array.IndexOf(LvlLibaoGetArr,"5") == -1){
                    lvllibao = true;
                }
            }
            if(data.is_yellow == 1){
                if(UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 10 && System.Array.IndexOf(LvlLibaoGetArr,"10") == -1){
                    lvllibao = true;
                }
            }
            if(data.is_yellow == 1){
                if(UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 15 && System.Array.IndexOf(LvlLibaoGetArr,"15") == -1){
                    lvllibao = true;
                }
            }
            if(data.is_yellow == 1){
                if(UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 20 && System.Array.IndexOf(LvlLibaoGetArr,"20") == -1){
                    lvllibao = true;
                }
            }

            // The daily and normal packs count when is_yellow == 1. The high pack counts only when
            // is_high_yellow == 1 and the year pack only when is_year_yellow == 1, and any one
            // unclaimed eligible pack or level gift sets hasReward.
            if(
                (data.is_yellow == 1 && (!data.HZ_DailyRewardGet)) ||
                (data.is_yellow == 1 && (!data.HZ_NormalRewardGet)) ||
                (data.is_high_yellow == 1 && (!data.HZ_HighRewardGet)) ||
                (data.is_year_yellow == 1 && (!data.HZ_YearRewardGet)) ||
                (lvllibao)
              ){
                hasReward = true;
            }else{
                hasReward = false;
            }

            // isHuangZuan mirrors is_yellow alone and is refreshed on every data change.
            isHuangZuan = (data.is_yellow == 1);
        }
    }
}
