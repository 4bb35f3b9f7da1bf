/// <summary>
/// Shows one award row's name, amount and icon, and replays the child Sprite's scale tween from its
/// start on every SetInfo call.
/// </summary>
public class WidgetJiangJinYuAwardItem : UnityEngine.MonoBehaviour
{
    public UILabel labelName;
    public UILabel labelNum;
    public UISprite spriteItem;

    void Start()
    {
    }

    public void SetInfo(string name, string num, string spriteImg)
    {
        labelName.text = name;
        labelNum.text = num;
        spriteItem.spriteName = spriteImg;

        transform.Find("Sprite").GetComponent<TweenScale>().ResetToBeginning();
        transform.Find("Sprite").GetComponent<TweenScale>().enabled = true;
        transform.Find("Sprite").GetComponent<TweenScale>().PlayForward();

    }

}
