/// <summary>
/// Shows a bullet count as text and as a sprite fill of count over totalNum; for example, 30 of 120
/// fills 0.25.
/// </summary>
public class Widget_BulletNum : UnityEngine.MonoBehaviour
{
    public UISprite spriteNum;
    public UILabel labelNum;
    public int totalNum;

    public void SetCurrentBulletNum(int c)
    {
        spriteNum.fillAmount = (float)c / totalNum;
        labelNum.text = c.ToString();
    }

    public void SetTotalBulletNum(int t)
    {
        totalNum = t;
    }

}
