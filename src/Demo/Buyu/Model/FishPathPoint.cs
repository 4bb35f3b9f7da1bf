/*
 * Pairs a 3D position with a single float rotation per path step.
 */
using UnityEngine;

namespace Demo.Buyu.Model
{
	public struct FishPathPoint {
		public Vector3 pos;
		public float rotation;
	}
}
