/*
 * Flings a gem along a random arc once OpenBomb is called. Every frame it moves the gem by its own
 * velocities, with a constant vertical acceleration. Once the gem leaves a bounding box in local
 * space, it removes itself from the controller collection that holds it and is destroyed: the
 * baoshiPanel position dictionary when flagged as such, otherwise the mGemRecordPanel item list.
 * CloseBomb stops the motion and puts the gem back at its local origin.
 */
using UnityEngine;
using SOLMEREN.BaoShiMiCheng;

public class DiaoLuoGem : MonoBehaviour
{
    float yAcc;
    float _xVelocity; //x轴上的速度，每秒钟均速运动的距离, x方向速度是不变的。
    float _yVelocity; //y轴上的速度

    float interval; // 当前一帧的间隔时间


    bool openBomb = false;

    float gR;
    float gV;
    bool isBaoShi;
    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so isX is 0 or 1 and the result is -1
    /// or 1 with equal odds.
    /// </summary>
    int RandomZF()
    {
        var isX = Random.Range(0, 2);
        return isX == 0 ? -1 : 1;
    }

    /// <summary>
    /// One sign is used for both gV and the horizontal speed, so their product _yVelocity is always
    /// positive and yAcc always negative: the gem rises, then falls. Example: sign -1, gV -5 and
    /// _xVelocity -800 give _yVelocity 4000; gR 6 gives yAcc -24000, so the gem peaks after about
    /// 0.17 s while drifting left.
    /// </summary>
    public void OpenBomb(bool baoShi)
    {
        openBomb = true;
        isBaoShi = baoShi; 
        var ZF = RandomZF();
        gV = ZF * Random.Range(4, 8);
        _xVelocity = ZF * Random.Range(400, 1500);

        gR = Random.Range(4, 8);
        _yVelocity = gV * _xVelocity;
        yAcc = -_yVelocity * gR;

    }

    public void CloseBomb()
    {
        openBomb = false;
        transform.localPosition = Vector3.zero;
    }

    
    void Update()
    {
        if (openBomb)
        {
            interval = Time.deltaTime;
            // Velocity is updated before the position step, so gravity already counts in the first
            // frame.
            _yVelocity += yAcc * interval;

            var x = _xVelocity * interval;
            var y = _yVelocity * interval;
            transform.localPosition += new Vector3(x, y);
            if (isBaoShi)
            {
                // The bounds differ by mode. The gem is stored as a dictionary value, not a key,
                // so its key is found by scanning every entry.
                if (transform.localPosition.x > 1050 || transform.localPosition.x < -1050 || transform.localPosition.y > 610 || transform.localPosition.y < -750)
                {
                    if (Singleton<BaoShiMiChengController>.Instance.baoshiPanel)
                    {
                        BaoShiPos lstKey = new BaoShiPos();
                        foreach (var item in Singleton<BaoShiMiChengController>.Instance.baoshiPanel.AllPosBaoShi)
                        {
                            if (item.Value == gameObject)
                            {
                                lstKey = item.Key;
                            }
                        }
                        if (Singleton<BaoShiMiChengController>.Instance.baoshiPanel.AllPosBaoShi.ContainsKey(lstKey))
                        {
                            Singleton<BaoShiMiChengController>.Instance.baoshiPanel.AllPosBaoShi.Remove(lstKey);
                            Destroy(gameObject);
                        }
                    }
                }
            }
            else
            {
                // Gems held in mGemRecordPanel.itemList use this second box, and the list entry is
                // matched by reference to this GameObject.
                if (transform.localPosition.x > 1752 || transform.localPosition.x < -334 || transform.localPosition.y > 471 || transform.localPosition.y < -714)
                {
                    if (Singleton<BaoShiMiChengController>.Instance.mGemRecordPanel)
                    {
                        for (int i = 0; i < Singleton<BaoShiMiChengController>.Instance.mGemRecordPanel.itemList.Count; i++)
                        {
                            if (Singleton<BaoShiMiChengController>.Instance.mGemRecordPanel.itemList[i] == gameObject)
                            {
                                Singleton<BaoShiMiChengController>.Instance.mGemRecordPanel.itemList.Remove(Singleton<BaoShiMiChengController>.Instance.mGemRecordPanel.itemList[i]);
                                Destroy(gameObject);
                            }
                        }
                    }
                }
            }
        }
    }
}
