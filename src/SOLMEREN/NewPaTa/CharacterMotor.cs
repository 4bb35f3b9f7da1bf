/*
 * Per-frame movement for a fish object. Update calls Move while isMove and FishTurnTo while
 * isTurn; both may run in the same frame. Move steps toward tagePoint while turning to face the
 * target user's cannon point, or the travel direction for fish type 1004. Within 0.05 it snaps and
 * fires mMoveEnd. FishTurnTo turns toward tagePoint until within 5 degrees, then fires mTurnEnd.
 * Both callbacks are invoked with no null check, so they must be set before the flags.
 */
using UnityEngine;
using SOLMEREN.GameBuyu;

namespace SOLMEREN.NewPaTa {
    public class CharacterMotor : MonoBehaviour {

        /// <summary>
        /// Destination for Move and the facing target for FishTurnTo.
        /// </summary>
        public Vector3 tagePoint = Vector3.zero;

        public bool isMove = false;

        public float moveSpeed = 2;
        public float rotateSpeed = 3;

        public MoveEnd mMoveEnd;
        public MoveEnd mTurnEnd;
        public bool isTurn = false;

        /// <summary>
        /// Cast to uint for Cannon.GetUserPao; Move does nothing while that returns null.
        /// </summary>
        public int taget;
        /// <summary>
        /// The rotation that RecoverRotation restores; callers set it.
        /// </summary>
        public Quaternion OldQuaternion;

        public delegate void MoveEnd();

        // Use this for initialization
        void Start() {

        }

        public void Move() {

            // An inactive object clears both flags, so Update stops calling.
            if (!gameObject.activeSelf) {
                isMove = false;
                isTurn = false;
                return;
            }

            // A dead fish returns but keeps its flags, so the check repeats every frame.
            if (Singleton<FishController>.Instance.IsFishDaed(GetComponent<FishBase>())) {
                return;
            }

            if (Cannon.GetUserPao((uint)taget) == null) {
                return;
            }
 
            Quaternion quaternion = Quaternion.LookRotation(Cannon.GetUserPao((uint)taget).ShaoBingChaoXiang.position - transform.position);

            if (Vector3.Distance(transform.position, tagePoint) < 0.05f) {
                transform.position = tagePoint;
                isMove = false;
                transform.rotation = quaternion;
                // On arrival the "Fish" child's world rotation is reset to identity.
                transform.Find("Fish").transform.rotation = Quaternion.identity;
                mMoveEnd();
                return;
            }

            Quaternion lcokaw = Quaternion.LookRotation(tagePoint - transform.position);

            // The lerp factor scales with frame time: rotateSpeed 3 at 60 fps gives 0.05 per
            // frame. The step is moveSpeed * 0.01 per frame with no frame-time factor, so
            // moveSpeed 2 moves 0.02 units each frame.
            transform.rotation = Quaternion.Lerp(transform.rotation, GetComponent<FishBase>().Data.type == 1004 ? lcokaw : quaternion, Time.deltaTime * rotateSpeed);
            transform.position = Vector3.MoveTowards(transform.position, tagePoint, moveSpeed * 0.01f);
        }

        public void FishTurnTo() {

            if (!gameObject.activeSelf) {
                isMove = false;
                isTurn = false;
                return;
            }

            if (Singleton<FishController>.Instance.IsFishDaed(GetComponent<FishBase>())) {
                return;
            }

            Quaternion quaternion = Quaternion.LookRotation(tagePoint - transform.position);
            if(Quaternion.Angle(quaternion, transform.rotation) < 5.0f) {
                isTurn = false;
                transform.rotation = quaternion;
                mTurnEnd();
                return;
            }

            transform.rotation = Quaternion.Lerp(transform.rotation, quaternion, Time.deltaTime * rotateSpeed);
            


        }

        /// <summary>
        /// 理财星鱼 使用
        /// </summary>
        public void RecoverRotation(int fishID) {
            // Acts only when fishID matches this fish's Data.id. Destroy(this) removes only this
            // component.
            if(fishID == GetComponent<FishBase>().Data.id) {
                transform.rotation = OldQuaternion;
                Destroy(this);
            }
        }

        void Update() {
            if (isMove) {
                Move();
            }

            if (isTurn) {
                FishTurnTo();
            }
        }
    }
}
