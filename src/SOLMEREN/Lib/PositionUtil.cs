using System.Collections.Generic;
using SOLMEREN.GameBuyu;
using UnityEngine;

namespace SOLMEREN.Lib
{
    /// <summary>
    /// Positions in the 1920x1080 design space (origin bottom left), screen pixels, the centred
    /// local space of the UI root, and cannon angles (radians locally, degrees on the server).
    /// </summary>
    public class PositionUtil
    {
        private const float BeamWidth = 100f;
        private static int screenWidth;
        private static int screenHeight;

        /// <summary>Takes the current screen size and sets ManagerRoot's scale coefficients.</summary>
        public static void SetResolution()
        {
            if (screenWidth == Screen.width && screenHeight == Screen.height)
            {
                return;
            }
            screenWidth = Screen.width;
            screenHeight = Screen.height;
            ManagerRoot.ScaleCoefficient_X = (float)screenWidth / Define.UIWidth;
            ManagerRoot.ScaleCoefficient_Y = (float)screenHeight / Define.UIHeight;
        }

        /// <summary>Forgets the screen size, so the next SetResolution takes it again.</summary>
        public static void ClearResolutionInfo()
        {
            screenWidth = 0;
            screenHeight = 0;
        }

        public static Vector3 RealPos2Default(Vector3 pos)
        {
            return new Vector3(pos.x * Define.UIWidth / Screen.width, pos.y * Define.UIHeight / Screen.height, pos.z);
        }

        public static Vector3 Default2RealPos(Vector3 pos)
        {
            return new Vector3(pos.x * Screen.width / Define.UIWidth, pos.y * Screen.height / Define.UIHeight, pos.z);
        }

        /// <summary>Design position to the centred local position.</summary>
        public static Vector3 DecHalfScreen(Vector3 pos)
        {
            return new Vector3(pos.x - Define.UIWidth / 2, pos.y - Define.UIHeight / 2, pos.z);
        }

        public static Vector3 AddHalfScreen(Vector3 pos)
        {
            return new Vector3(pos.x + Define.UIWidth / 2, pos.y + Define.UIHeight / 2, pos.z);
        }

        /// <summary>A design position (server or fish path) scaled to the current screen.</summary>
        public static Vector3 PositionTransform(Vector3 pos)
        {
            return new Vector3(pos.x * ManagerRoot.ScaleCoefficient_X, pos.y * ManagerRoot.ScaleCoefficient_Y, pos.z);
        }

        /// <summary>
        /// Ids of the fish whose centre lies in the beam that a cannon fires at angle hudu: a strip
        /// BeamWidth wide from the cannon's pit to the edge of the screen.
        /// </summary>
        public static List<int> FishInRect(Cannon pao, float hudu)
        {
            List<int> ids = new List<int>();
            Vector2 dir = new Vector2(Mathf.Cos(hudu), Mathf.Sin(hudu));
            foreach (KeyValuePair<int, FishBase> item in Singleton<FishManager>.Instance.fishMap)
            {
                if (item.Value == null || !InRange(item.Value.GetFishPos(), new Rect(0, 0, Define.UIWidth, Define.UIHeight)))
                {
                    continue;
                }
                Vector3 pos = item.Value.GetFishPos();
                Vector2 d = new Vector2(pos.x - pao.PitX, pos.y - pao.PitY);
                float along = d.x * dir.x + d.y * dir.y;
                float across = Mathf.Abs(d.x * dir.y - d.y * dir.x);
                if (along > 0 && across <= BeamWidth / 2)
                {
                    ids.Add(item.Key);
                }
            }
            return ids;
        }

        public static bool InRange(Vector3 pos, Rect rect)
        {
            return rect.Contains(new Vector2(pos.x, pos.y));
        }

        public static float Jiaodu2Hudu(float jiaodu)
        {
            return jiaodu * Mathf.PI / 180f;
        }

        public static float HuduTransform2Server(float hudu)
        {
            return hudu * 180f / Mathf.PI;
        }

        public static float HuduTransform2Local(float jiaodu)
        {
            return jiaodu * Mathf.PI / 180f;
        }

        public static float RotationLocal2Server(float rotation)
        {
            return rotation;
        }

        public static float RotationServer2Local(float rotation)
        {
            return rotation;
        }
    }
}
