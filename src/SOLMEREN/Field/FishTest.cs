/*
 * Moves the object in a closed loop along a loaded fish path for testing. Awake loads all path
 * data, and Start reads path 128. Start copies the path's points, places the object on the first
 * point and tweens it through every point with a linear DOTween path. The tween turns the object
 * to face along the path and restarts itself when it completes.
 */
using SOLMEREN.GameBuyu;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace SOLMEREN.Field
{
    public class FishTest : MonoBehaviour
    {
        protected List<Vector3> pathPos_offset = new List<Vector3>();
        protected List<FishPathPoint> pathPoint = new List<FishPathPoint>();
        protected List<float> rotationList = new List<float>();

        private void Awake()
        {
            // Loading here in Awake means the data is ready before Start calls FishPath.getPath.
            FishPath.LoadPathData();
        }

        void Start()
    {
            //获取鱼游动轨迹
            pathPoint = FishPath.getPath(128);

            for (int i = 0; i < pathPoint.Count; ++i)
            {
                pathPos_offset.Add(pathPoint[i].pos);
                rotationList.Add(pathPoint[i].rotation);
            }

            // Indexing element 0 throws if path 128 has no points.
            gameObject.transform.localPosition = pathPos_offset[0];
            gameObject.transform.localScale = Vector3.one;

            transform.localEulerAngles = new Vector3(0, 0, 0);
            // The duration scales with the point count at 0.065 seconds per point, so a 100-point
            // path takes 6.5 seconds per lap.
            DG.Tweening.Core.TweenerCore<Vector3, DG.Tweening.Plugins.Core.PathCore.Path, DG.Tweening.Plugins.Options.PathOptions> doTween = transform.DOLocalPath(pathPos_offset.ToArray(), 0.065f * pathPos_offset.Count, PathType.Linear, PathMode.Full3D, 10, null);
            doTween.plugOptions.orientType = OrientType.ToPath;
            doTween.onComplete = () => {
                doTween.Restart();
            };
        }

        private void Update()
        {
        }
    }
}
