using UnityEngine;

namespace SOLMEREN.Lib
{
    public class CalcUtil
    {
        /// <summary>The main version without its dot: "1.90" gives 190.</summary>
        public static short GetServerVersion()
        {
            return short.Parse(Define.localVersionInfo.Replace(".", string.Empty));
        }

        public static short GetServerVersionLittle()
        {
            return short.Parse(Define.localVersion_little);
        }

        /// <summary>Main and sub version, for example "1.90.9".</summary>
        public static string GetClientVersionFull()
        {
            return Define.localVersionInfo + "." + Define.localVersion_little;
        }

        /// <summary>True with the given chance in percent.</summary>
        public static bool isRandomDo(int percent)
        {
            return Random.Range(0, 100) < percent;
        }

        /// <summary>
        /// Whether a round bullet touches a fish: the fish is a width x height box centred on its
        /// position and turned by rotation degrees.
        /// </summary>
        public static bool ComputeCollision(float fishX, float fishY, float width, float height, float rotation, float x, float y, float radius)
        {
            float rad = -rotation * Mathf.PI / 180f;
            float dx = x - fishX;
            float dy = y - fishY;
            float lx = dx * Mathf.Cos(rad) - dy * Mathf.Sin(rad);
            float ly = dx * Mathf.Sin(rad) + dy * Mathf.Cos(rad);
            float nx = Mathf.Clamp(lx, -width / 2, width / 2);
            float ny = Mathf.Clamp(ly, -height / 2, height / 2);
            return (lx - nx) * (lx - nx) + (ly - ny) * (ly - ny) <= radius * radius;
        }

        /// <summary>An 18-character resident id: 17 digits and a check digit (0-9 or X).</summary>
        public static bool CheckIDCard(string id)
        {
            if (id == null || id.Length != 18)
            {
                return false;
            }
            int[] weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
            int sum = 0;
            for (int i = 0; i < 17; i++)
            {
                if (id[i] < '0' || id[i] > '9')
                {
                    return false;
                }
                sum += (id[i] - '0') * weights[i];
            }
            return "10X98765432"[sum % 11] == char.ToUpper(id[17]);
        }
    }
}
