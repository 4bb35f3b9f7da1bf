using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    /// <summary>
    /// BaiGuiYeXing (scene 27): its panel comes from the downloaded "baiguiyexing" bundle and holds
    /// the mode's fish, effects and BaoJiPanel by name.
    /// </summary>
    public class BaiGuiYeXingController : Singleton<BaiGuiYeXingController>
    {
        private GameObject panel;

        public void Show()
        {
            if (panel == null)
            {
                panel = new ABManager().loadResource("BaiGuiYeXingPanel");
            }
        }

        public GameObject GetGameObject(string name)
        {
            Show();
            return panel.transform.Find(name).gameObject;
        }
    }

    /// <summary>The crit multiple ("x" + multiple) shown over the catching player's cannon.</summary>
    public class BaoJiPanel : MonoBehaviour
    {
        public UISprite NumSprite;
        public UILabel NumLabel;

        public static void Show(string multiple, int userId)
        {
            GameObject go = Instantiate(Singleton<BaiGuiYeXingController>.Instance.GetGameObject("BaoJiPanel"));
            Cannon pao = Cannon.GetUserPao((uint)userId);
            go.transform.parent = pao != null ? pao.transform : GOManager.getOne().Get("UI Root/Resolution").transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            go.GetComponent<BaoJiPanel>().NumLabel.text = "x" + multiple;
            Destroy(go, 1.5f);
        }
    }
}
