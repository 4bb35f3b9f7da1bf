/*
 * Throws this object along a gravity arc toward a target transform, then destroys it and runs an
 * optional callback. SetInfo works out a launch velocity that would land on the target after
 * `time` seconds under gravity `g`, then starts StartShoot. That coroutine adds the velocity plus
 * a growing gravity term to the position each frame until the object is within 0.1 units of the
 * target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.BaoShiMiCheng
{
    public class ParabolaMove : MonoBehaviour
    {
        private float time = 0.5f;
        private float g = -10;
        private Transform pointA;
        private Transform pointB;
        private Vector3 speed;
        private Vector3 Gravity;
        private float dTime;
        private bool isMove = true;

        void Start()
        {

        }

        public void SetInfo(Transform point, EndMoveCallBack callBack = null)
        {
            pointA = transform;
            pointB = point;
            transform.position = pointA.position;

            // The vertical speed adds -0.5·g·t so that gravity's drop cancels out at time t; with
            // g = -10, t = 0.5 and both points at the same height, vy = 0 + 2.5 = 2.5.
            speed = new Vector3((pointB.position.x - pointA.position.x) / time,
            (pointB.position.y - pointA.position.y) / time - 0.5f * g * time,
            (pointB.position.z - pointA.position.z) / time);

            Gravity = new Vector3(0, 0, 0);
            StartCoroutine(StartShoot(callBack));
        }

        IEnumerator StartShoot(EndMoveCallBack callBack)
        {
            while (isMove)
            {
                Gravity.y = g * (dTime += Time.fixedDeltaTime);
                transform.Translate(speed * Time.fixedDeltaTime);
                transform.Translate(Gravity * Time.fixedDeltaTime);
                float dist = Vector3.Distance(transform.position, pointB.position);
                if (dist >= 0 && dist <= 0.1f)
                {
                    isMove = false;
                    Destroy(this.gameObject);
                    if (callBack != null)
                    {
                        callBack();
                    }
                }
                yield return null;
            }
        }

        public delegate void EndMoveCallBack();
    }
}
