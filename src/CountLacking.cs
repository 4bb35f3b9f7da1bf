/// <summary>
/// Code desc:锤子和倒蛋数量不足的提示
/// </summary>
using SOLMEREN.DouEBa;
using UnityEngine;


/// <summary>
/// Prompt shown when the player runs out of an item. Each of its buttons hides the prompt before
/// doing anything else.
/// </summary>
public class CountLacking : MonoBehaviour
{
    public GameObject BtnClose;
    public GameObject DaoJu;
    public GameObject YellowDaoJu;
    public GameObject QuanTaoTaskPanel;
    public DouEBaPanel DouEBa_panel;

    void Start()
    {
        UIEventListener.Get(BtnClose).onClick = OnClose;
        UIEventListener.Get(DaoJu).onClick = DaoJuClick;
        UIEventListener.Get(YellowDaoJu).onClick = YellowDaoJuClick;
    }

    void OnClose(GameObject go)
    {
        this.gameObject.SetActive(false);
    }
    void DaoJuClick(GameObject go)
    {
        this.gameObject.SetActive(false);
        // Opens the task panel in place of this prompt.
        QuanTaoTaskPanel.SetActive(true);
    }
    void YellowDaoJuClick(GameObject go)
    {
        this.gameObject.SetActive(false);
        // Hands off to DouEBaPanel.YellowQuanTaoClick. That method checks the daoDanItemID count
        // again and either shows its own tip panel or sends BOMBTIMURA.
        DouEBa_panel.transform.GetComponent<DouEBaPanel>().YellowQuanTaoClick(go);
    }
}
