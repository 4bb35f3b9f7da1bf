/*
 * Plays a bomb effect that kills a set of fish and then pays out gold in one coin animation. Show
 * instantiates the prefab under the 3D object root and stores the user, the total gold and the
 * fish ids. Start runs Suicide, which waits 1 second and reports each fish through clientDead.
 * After 2 more seconds it clears isZhaDan for the local user, plays the coin animation at the
 * user's cannon and destroys itself.
 */
using SOLMEREN.Common.Model;
using SOLMEREN.UserInfo;
using Google.Protobuf.Collections;
using Msg;
using System.Collections;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class ZhaDan : MonoBehaviour
    {
        private Vector3 startPos;
        private Vector3 endPos;
        public long gold;
        public int userId;
        private RepeatedField<int> fishIds = new RepeatedField<int>();

        // Use this for initialization
        private void Start()
        {
            StartCoroutine(Suicide());
        }

        private IEnumerator Suicide()
        {
            yield return new WaitForSeconds(1f);
            foreach (int n in fishIds)
            {
                ReportCatchFish data = new ReportCatchFish();
                data.FishId = n;
                data.UserId = userId;
                // Each fish is reported with Gold 0, and the whole payout is shown once by the
                // coin animation below.
                data.Gold = 0;
                data.Score1 = 0;
                Singleton<FishManager>.Instance.clientDead(data);
            }

            yield return new WaitForSeconds(2f);
            if (userId == Singleton<UserInfoModel>.Instance.Id)
            {
                Singleton<SkillModel>.Instance.isZhaDan = false;
            }

            Cannon pao = null;
            // Coins are shown only when the user has a seat; otherwise the effect just ends.
            if (Director.GotUserPit((uint)userId) != null)
            {
                pao = Cannon.GetUserPao((uint)userId);
                endPos = Cannon.GetUserPao((uint)userId).GetCoinPositon();
                CoinAnimation.GetOne(endPos, gold, Singleton<UserInfoModel>.Instance.IsMyself(userId));
            }
            Destroy(this.gameObject);
        }

        public static void Show(int uid, long gold, RepeatedField<int> fids)
        {
            GameObject gb = ResManager.Load(ResPrefabEnum.Fx_ZhaDan);
            GameObject obj = Instantiate(gb);
            obj.transform.SetParent(GameObject.Find("UI Root/Resolution/3DGameObject").transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.GetComponent<ZhaDan>().userId = uid;
            obj.GetComponent<ZhaDan>().gold = gold;
            obj.GetComponent<ZhaDan>().fishIds = fids;

            SoundCommon.PlayBomb();
        }
    }
}
