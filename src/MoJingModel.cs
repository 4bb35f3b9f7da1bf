/*
 * Singleton holding two count fields; a third count is read from the user's stock of item 102.
 */
using Demo.Common.Model;
using UnityEngine;

public class MoJingModel : Singleton<MoJingModel> {

    public long MoJingNum;
    public long BingJingNum;

    public int GetBaiJinDaoDanNum()
    {
        return UserItems.GetCountById(102);
    }
}
