/*
 * Sets up a boss held at screen center instead of on a path. _init gives it a 500 by 500 size and
 * hands its transform to BossSpeech. BossAppear reports the boss to the server and shows the
 * countdown panel with its name.
 */
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN.GameBuyu
{
    /// <summary>
    /// 巨龙boss
    /// </summary>
    public class JuLongBoss : FishBase, IBoss
    {
        public int FishType;
        protected override void _init()
        {
            base._init();
            Data.width = 500;
            Data.height = 500;
            FishType = Data.type;
            BossSpeech.SetBoss(transform);
        }

        protected override void SetFishPath()
        {
            gameObject.name = "fish_" + Data.id;

            gameObject.transform.localPosition = new Vector3(960f, 540f, 0);

        }
        public void BossDisappear()
        {
            Disapear();
            YLog.Error(" 消失啦！");

        }
        public void BossAppear()
        {
            // Uses the scene model's BossId, not this fish's Data.id.
            Singleton<GamePuTongNet>.Instance.SendUpdateBossLeaveTime(Singleton<BuyuSceneModel>.Instance.BossId);
            Scene.GetOne().ShowBossCountDown();
            Scene.GetOne().BossCountDown.GetComponent<BossCountDownPanel>().SetBossName(Data.GetName());
        }
    }
}
