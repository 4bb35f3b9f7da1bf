/*
 * Flies a skill effect from a fish to a player's cannon and bursts it on arrival. Show clones the
 * template named after the ResPrefabEnum value, converts the fish's position into 2DUI coordinates
 * and calls Init. Init turns the effect toward the cannon and starts SetMove. After the delay,
 * FixedUpdate steps the effect toward the cannon until it is close enough, and
 * GenerateContactEffect swaps in the BaoZha burst and destroys the object.
 */
using System.Collections;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.NewPaTa
{
    public class FXMotor : MonoBehaviour
    {
        private Vector3 targetPoint;
        public GameObject JiNeng;
        public GameObject BaoZha;
        public bool isMove;
        private FishBase FishAtttacked;
        private int mUserID;
        private int fishID;
        private float time;
        private float atkDistance = 0.1f;
        private float moveSpped = 3;

        private bool isLock = false;

        public static void Show(int userID, int fishID, ResPrefabEnum type, float time)
        {
            // The template is found by the enum value's name, so each value used needs a child
            // with that name under the NewPaTa panel.
            GameObject HD = Global.FindChild(NewPaTaController.Instance.mNewPaTaPanel.transform, System.Enum.GetName(type.GetType(), type));
            GameObject FX = GameObject.Instantiate(HD) as GameObject;
            FX.GetComponent<FXMotor>().FishAtttacked = FishManager.Instance.GetFish(fishID);
            if (FishManager.Instance.GetFish(fishID) == null)
            {
                return;
            }
            // Setting transform.parent keeps the world position. The copy is placed on the fish,
            // read back as a local position under UnderWater, and then shifted into 2DUI space: a
            // local (1200, 700) becomes (240, 160).
            FX.transform.parent = FishManager.Instance.GetFish(fishID).FxParenTransform;
            FX.transform.localPosition = Vector3.zero;
            FX.transform.parent = GameObject.Find("UI Root/Resolution/3DGameObject/Water/UnderWater").transform;

            Vector3 v = FX.transform.localPosition;

            FX.transform.parent = GameObject.Find("UI Root/Resolution/2DUI").transform;
            FX.transform.localPosition = new Vector3(v.x - 960f, v.y - 540f, 0f);
            FX.transform.localScale = Vector3.one;
            FX.transform.localEulerAngles = Vector3.zero;
            FX.GetComponent<FXMotor>().time = time;
            FX.GetComponent<FXMotor>().fishID = fishID;
            FX.SetActive(true);
            FX.GetComponent<FXMotor>().Init(userID);
        }

        public void Init(int userID)
        {
            JiNeng.SetActive(false);
            if (Cannon.GetUserPao((uint)userID) == null)
            {
                return;
            }

            Vector3 endTarget = Cannon.GetUserPao((uint)userID).transform.position;
            mUserID = userID;
            Quaternion qua = Quaternion.LookRotation(endTarget - transform.position);
            transform.rotation = qua;
            targetPoint = endTarget;
            isLock = true;
            StartCoroutine(SetMove());
        }

        private IEnumerator SetMove()
        {
            // The delay is cut by 0.8 s for fish types 1005, 1104 and 1154, and by 0.1 s
            // otherwise. If the result is not positive, 1 s is used: 0.5 s on type 1005 gives
            // -0.3, so the delay becomes 1 s.
            time = time - (FishAtttacked.Data.type == 1005 || FishAtttacked.Data.type == 1104 || FishAtttacked.Data.type == 1154 ? 0.8f : 0.1f);
            time = time <= 0 ? 1f : time;
            yield return new WaitForSeconds(time);
            isMove = true;
            JiNeng.SetActive(true);
        }

        private void Movement()
        {
            // Moves at most 0.03 world units per physics step.
            transform.position = Vector3.MoveTowards(transform.position, targetPoint, moveSpped * 0.01f);
        }

        void FixedUpdate()
        {
            if (isMove)
            {
                Movement();
                if (PlayerStatus.GetPlayerStatus((uint)mUserID))
                {
                    // A player with shield HP is hit from 0.4 units away; otherwise the hit
                    // distance is 0.1.
                    if (Vector3.Distance(transform.position, targetPoint) < (PlayerStatus.GetPlayerStatus((uint)mUserID).ShieldHP > 0 ? 0.4f : atkDistance))
                    {
                        StartCoroutine(GenerateContactEffect());
                    }
                }
                else
                {
                    Destroy(gameObject);
                }
            }
        }

        IEnumerator GenerateContactEffect()
        {
            // isLock is set in Init, so the burst runs at most once per launch.
            if (isLock)
            {
                isLock = false;
                isMove = false;
                JiNeng.SetActive(false);
                BaoZha.SetActive(true);
                yield return new WaitForSeconds(FxUtil.ParticleSystemLength(BaoZha));
                Destroy(gameObject);
            }
        }

    }
}
