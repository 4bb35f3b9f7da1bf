/*
 * Shows a multiplier popup whose gold figure counts up toward the payout, then removes itself 6.3
 * seconds after Start. Show instantiates the prefab from SkillBase's resource folder, sets its
 * values and parents it under SkillBase.SKILL_ROOT.
 */
using SOLMEREN.Lib;
using UnityEngine;
using UnityEngine.UI;

namespace SOLMEREN.GameBuyu
{
    public class DanTouFanBei : MonoBehaviour
    {
        public Text txtMuti;
        public Text txtGold;
        private long addMuti;
        private long addGold;
        private long currentNum;
        private int userId;

        private void Start()
        {
            txtMuti.text = addMuti + string.Empty;
            txtGold.text = addGold + string.Empty;

            DelayedTask.Instance.AddDelayedTask(delegate
                {
                    destroy();
                },
                6.3f);
        }

        private void Update()
        {
            if (currentNum <= addGold)
            {
                // Each frame adds a random step between a tenth and a third of the remaining gap.
                // With 1000 left, the step falls between 100 and 333.
                var ss = (long)Random.Range((addGold - currentNum) / 10, (addGold - currentNum) / 3);
                // Once the gap is under 10, both bounds are 0, so a fixed step of 3 keeps the
                // count moving. At a gap of 0 the count still moves 3 past the payout.
                if (ss == 0)
                {
                    currentNum += 3;
                }
                else
                {
                    currentNum += ss;
                }
                txtGold.text = currentNum + string.Empty;
            }
            else
            {
                // After passing the payout, the label shows the exact payout.
                txtGold.text = addGold + string.Empty;
            }
        }

        public void destroy()
        {
            Destroy(gameObject);
        }

        public static void Show(int userId, long addMuti, long addGold)
        {
            GameObject gb = Resources.Load(SkillBase.SKILL_RES_ROOT + "Fx_DanTouFanBei") as GameObject;
            GameObject obj = Instantiate(gb);
            obj.transform.localPosition = new Vector3(960f, 540f);
            obj.transform.localScale = Vector3.one;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.GetComponent<DanTouFanBei>().userId = userId;
            obj.GetComponent<DanTouFanBei>().addGold = addGold;
            obj.GetComponent<DanTouFanBei>().addMuti = addMuti;
            obj.transform.SetParent(GameObject.Find(SkillBase.SKILL_ROOT).transform);


            SOLMEREN.Common.Model.SoundCommon.PlayBombDown();
        }
    }
}
