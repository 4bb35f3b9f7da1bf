/*
 * Shows the count of item 312 from UserItemsModel, read again on Start and on each OnEnable. A
 * click turns off skill-button clicks on the parent's SkillPanel, sends the story-mode item
 * request and asks for a fresh bag entry for item 312.
 */
using SOLMEREN.Bag;
using SOLMEREN.GameBuyu;
using Msg;
using UnityEngine;


public class FuBenButton : MonoBehaviour
{
    public UILabel NumLabel;
    // Start is called before the first frame update
    void Start()
    {
        NumLabel.text = UserItemsModel.Instance.GetCountById(312) + string.Empty;
        UIEventListener.Get(gameObject).onClick = delegate(GameObject btu)
        {
            transform.parent.GetComponent<SkillPanel>().SetSkillBtuClick(false);
            StoryModeNet.Instance.Send_UseStartDuoRenItemReq();
            BagNet.Instance.Send_PCK_GetUserBagSingleReq(312);
        };
    }

    private void OnEnable()
    {
        NumLabel.text = UserItemsModel.Instance.GetCountById(312) + string.Empty;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
