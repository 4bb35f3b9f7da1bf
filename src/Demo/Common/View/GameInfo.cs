/*
 * Shows the current player count and entry limit for one game type, read from the shared game
 * config map. Update checks every tenth frame and rewrites both labels only when the user count
 * differs from the last one it saw.
 */
using UnityEngine;
using Demo.Common.Model;

namespace Demo.Common.View
{
    public class GameInfo : MonoBehaviour
    {
        public int gameType;
        public UILabel labelLimit;
        public UILabel labelUserCount;

        private int lastUserCount;

       
        void Update()
        {
            if(labelLimit!=null && labelUserCount!=null
                && (UnityEngine.Time.frameCount % 10) == 0 
                && GameConfig.GameConfigMap.ContainsKey(gameType) 
                && lastUserCount != GameConfig.GameConfigMap[gameType].userCount )
            {
                lastUserCount =  GameConfig.GameConfigMap[gameType].userCount;
                labelUserCount.text = lastUserCount.ToString();

                // Game types above 10 show their signup gold as the limit. Types 10 and below show
                // the minimum cannon multiple.
                if(gameType>10){
                    labelLimit.text = GameConfig.GameConfigMap[gameType].SignupGold.ToString();
                }
                else{
                    labelLimit.text = GameConfig.GameConfigMap[gameType].NeedMinCannonMultiple.ToString();
                }
            }
        }

        void Start()
        {
        }
    }
}
