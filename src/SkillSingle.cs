/*
 * Drives one skill slot. Two clicks ready the skill on the local user, while dragging spawns a
 * stripped copy of the icon that follows the mouse and, on release, picks a target at its
 * position. Update counts the cooldown down from StartCD and fills the overlay; when time runs
 * out, it hides the overlay and plays an end effect.
 */
using UnityEngine;
using System.Collections;
using SOLMEREN.NewPaTa;
using SOLMEREN.UserInfo;
using SOLMEREN.Lib;
using SOLMEREN.Activity;

public class SkillSingle : MonoBehaviour {

    public GameObject skillIcon;
    public GameObject skillLock;
    public UISprite CdSprite;
    public int skillType;
    /// <summary>
    /// Both are in seconds; StartCD converts from milliseconds.
    /// </summary>
    private float remainTime;
    private float CDTime;
    [HideInInspector]
    public bool isCD;

    private GameObject CDEndFX;

    /// <summary>
    /// Counts clicks with no time limit, so any two clicks fire, however far apart.
    /// </summary>
    private int clickNum = 0;
    public GameObject clonGameObject;

    // Use this for initialization
    void Start () {
         UIEventListener.Get(skillIcon).onClick = OnClick_Skill;
         UIEventListener.Get(skillIcon).onDrag = OnDrag_Skill;
         UIEventListener.Get(skillIcon).onDragEnd = OnDragEnd_Skill;

    }

    // Update is called once per frame
    void Update () {
	    if(isCD)
        {
            // While cooling, any drag copy is destroyed every frame, so a drag cannot finish
            // during cooldown.
            if(remainTime > 0)
            {
                remainTime -= Time.deltaTime;
                if (clonGameObject)
                {
                    Destroy(clonGameObject);
                    clonGameObject = null;
                }
            }
            else
            {
                // With StartCD(5000), remainTime and CDTime start at 5 and the fill falls from 1
                // to 0 over five seconds; then this branch runs once.
                remainTime = 0.0f;
                isCD = false;
                SetCD(false);
                //播放CD结束特效
                StartCoroutine(ShowCDEndFX());
            }
            if(CdSprite) CdSprite.fillAmount = remainTime / CDTime;

        }
	}

    IEnumerator ShowCDEndFX()
    {
        if(!CDEndFX)
        {
            // The effect is copied once from the panel's template and kept as a child of this slot
            // for later cooldowns.
            GameObject FxGameObject = Global.FindChild(Singleton<NewPaTaController>.Instance.mNewPaTaPanel.transform, "JiNengCD_effect");
            CDEndFX = Instantiate(FxGameObject);
            CDEndFX.transform.parent = this.transform;
            CDEndFX.transform.localPosition = Vector3.zero;
            CDEndFX.transform.localScale = Vector3.one;
            CDEndFX.transform.localEulerAngles = Vector3.zero;
            CDEndFX.SetActive(true);
        }
        CDEndFX.SetActive(true);
        yield return new WaitForSeconds(FxUtil.ParticleSystemLength(CDEndFX));
        CDEndFX.SetActive(false);
    }

    private void OnDestroy()
    {
        remainTime = 0f;
        isCD = false;
    }

    /// <summary>
    /// 设置技能CD状体
    /// </summary>
    /// <param name="isTrue"></param>
    public void SetCD(bool isTrue)
    {
        CdSprite.gameObject.SetActive(isTrue);
    }

    /// <summary>
    /// 设置技能CD开始
    /// </summary>
    /// <param name="time"></param>
    public void StartCD(float time)
    {
        remainTime = time / 1000.0f;
        CDTime = time / 1000.0f;
        isCD = true;
    }

    private void OnClick_Skill(GameObject btu)
    {
        clickNum++;
        if (clickNum == 2)
        {
            SingletonMonoBehaviour<SkillController>.Instance.ReadySkill((PaTaSkillPrefab)skillType, Singleton<UserInfoModel>.Instance.Id, 0);
            clickNum = 0;
        }
    }

    private void OnDrag_Skill(GameObject btu, Vector2 pos)
    {

        if (clonGameObject == null)
        {
            clonGameObject = Instantiate(skillIcon);
            // The copy loses its hover, slot script and collider, so it only acts as a picture.
            Destroy(clonGameObject.GetComponent<ItemHover>());
             Destroy(clonGameObject.GetComponent<SkillSingle>());
             Destroy(clonGameObject.GetComponent<BoxCollider>());
            clonGameObject.transform.parent = SkillPanel.Instance.SkillDragPanel.transform;
            clonGameObject.transform.localPosition = skillIcon.transform.localPosition;
            clonGameObject.transform.localEulerAngles = skillIcon.transform.localEulerAngles;
            clonGameObject.transform.localScale = skillIcon.transform.localScale;
        }
        if (clonGameObject)
        {
            // The copy follows the mouse via Camera.main's ScreenToWorldPoint.
            clonGameObject.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }

    void OnDragEnd_Skill(GameObject btu)
    {
        // The tip is hidden even when there is no copy to drop.
        base.transform.Find("SkillIcon").GetComponent<ItemHover>().detailObj.SetActive(false);
        if (clonGameObject == null)
        {
            return;
        }
        SingletonMonoBehaviour<SkillController>.Instance.TargetChoose((PaTaSkillPrefab)skillType, clonGameObject.transform.position);
        Destroy(clonGameObject);
        clonGameObject = null;
    }
}
