/*
 * A boss whose appearance asks the server to update the boss leave time and shows the countdown
 * with a fixed name. Its disappearance removes it and logs an error entry.
 */
namespace SOLMEREN.GameBuyu
{
    using SOLMEREN.Lib;

    public class DaShaYuBoss : FishBase, IBoss
    {
        public void BossAppear()
        {
            Singleton<GamePuTongNet>.Instance.SendUpdateBossLeaveTime(Singleton<BuyuSceneModel>.Instance.BossId);
            Scene.GetOne().ShowBossCountDown();
            Scene.GetOne().BossCountDown.GetComponent<BossCountDownPanel>().SetBossName("怒焰巨鲨");
        }
        public void BossDisappear()
        {
            this.Disapear();
            YLog.Error(new object[] { " 消失啦！" });
        }
    }
}
