using SOLMEREN.UserInfo;
using SOLMEREN.GameBuyu.Model;
using UnityEngine;

using SOLMEREN.GameBuyu;
using SOLMEREN.Bag;
using SOLMEREN.Common;

using GalveDor;


/**
  * 炸弹面板
  * 
  * */
namespace SOLMEREN.GameBuyu {
public class DanTouPanel : MonoBehaviour {
	
	public GameObject danTou;
	
    public UILabel txtNum;
	
    public SkillWidget[] danTous;
    public Transform SkillZhaDan;
    public GameObject FakeDaoDan;
	
    bool isShow = true;
	
	public static GameObject Instance;
    public void Start()
	{
		Instance = this.gameObject;
        SOLMEREN.SkillController.Instance.setDanTouPanel(this);
        UIEventListener.Get(danTou).onClick = clickButton;
        clickButton(null);
        countChange();
        SkillZhaDan.GetComponent<SkillWidget>().init();
    }
	
    /// <summary>
    /// The last total written to the label starts at 0, so a zero total on the first pass leaves
    /// the label's existing text untouched.
    /// </summary>
    int lastCount = 0;
    public void countChange()
	{
        int count = 0;
        foreach (SkillWidget dt in danTous)
		{
            // Null or destroyed widget slots are skipped by Unity's bool conversion and add
            // nothing to the count.
            if (dt)
			{
                count += UserItemsModel.Instance.GetCountById(dt.skillId);
            }
        }
        if (count != lastCount)
		{
            lastCount = count;
            txtNum.SetText(count.ToString());
        }
    }
	
    void showButton(bool _isShow = true){
        isShow = _isShow;
        foreach (SkillWidget dt in danTous){
            if (dt)
			{
                dt.gameObject.SetActive(isShow);
            }
        }
        showSkillZhaDan(isShow);
    }
    
    /// <summary>
    /// 当炮台最大倍率达到20时显示大炸弹，反之显示假道具小炸弹
    /// </summary>
    private void showSkillZhaDan(bool _isShow)
    {
        // A null Role falls through to the fake item. For example, a MaxCannonMul of 19 shows
        // FakeDaoDan and a value of 20 shows the real widget.
        if (SOLMEREN.GameBuyu.Model.User.Role != null && SOLMEREN.GameBuyu.Model.User.Role.MaxCannonMul >= 20)
        {
            FakeDaoDan.SetActive(false);
            SkillZhaDan.gameObject.SetActive(true);
            // The real widget is hidden by zero scale rather than deactivation, so its GameObject
            // stays active while collapsed.
            SkillZhaDan.localScale = _isShow ? Vector3.one : Vector3.zero;
        }
        else
        {
            SkillZhaDan.gameObject.SetActive(false);
            FakeDaoDan.SetActive(_isShow);
        }
    }
	
    public void Hide(){
        // Setting isShow false here means the next button click flips it back to true and reopens
        // the panel.
        isShow = false;
        showButton(false);
    }
	
    void clickButton(GameObject go){
        isShow = !isShow;
        showButton(isShow);
    }
    void Update(){
        countChange();
    }
}
}
