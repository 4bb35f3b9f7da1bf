/*
 * Spawns a burst of bobbing coin sprites over the UI, flies them to a target point, then destroys
 * itself. Show clones a template for the current game mode, parents it under the UI and stores the
 * target's local position in endPos. Start then sets up the coin template's frame animation and
 * launches ProductCoins. ProductCoins calls EmisionCoin repeatedly, and each call adds one to four
 * bobbing coins to lstCoins. When a pass finds totalCount at maxCount or above, it hands over to
 * MoveCoins, which tweens every coin to endPos, waits for the last one, and destroys the coins and
 * this object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SOLMEREN;
using SOLMEREN.BaoShiMiCheng;
using SOLMEREN.Common.View;
using SOLMEREN.DaNaoLongGong;
using UnityEngine;

public class DiaoLuoJinBi : MonoBehaviour
{
    public GameObject coin;
    
    /// <summary>
    /// Count of coins spawned so far. It can pass maxCount because each EmisionCoin call adds up to
    /// four, e.g. 18 + 4 = 22.
    /// </summary>
    private int totalCount;
    
    /// <summary>
    /// Easing curve read from the coin template's TweenPosition in Start and shared by every coin's
    /// looping bob tween.
    /// </summary>
    private AnimationCurve curve;
    
    
    private int maxCount = 20;
    
    /// <summary>
    /// Fly-to target in local UI coordinates; Show replaces this default with the position of the
    /// object passed in.
    /// </summary>
    private Vector3 endPos = new Vector3(-830, -244);
    
    /// <summary>
    /// Spawned coins, kept sorted by x so MoveCoins launches them left to right.
    /// </summary>
    private List<GameObject> lstCoins = new List<GameObject>();

    public static void Show(GameObject Pos)
    {
        

        GameObject go;
        // The BaoShiMiCheng modes use their own template and root and need a raised sort order;
        // every other mode uses the LongGong panel body.
        if (Game.GetOne().isPlayingBaoShiMiCheng_BingJing() || Game.GetOne().isPlayingBaoShiMiCheng())
        {
            go = Instantiate(Singleton<BaoShiMiChengController>.Instance.baoshiPanel.mDiaoLuoJinBi);
            go.transform.parent= SOLMEREN.Lib.GOManager.getOne().Get("UI Root/Resolution").transform;
            UIManager.RChangeSortOrder(go.transform, 300);
        }else
        {
            go = Instantiate(Singleton<DaNaoLongGongController>.Instance.DaNaoLongGongMainPanelInstance.mDiaoLuoJinBi);
            go.transform.parent=SOLMEREN.Lib.GOManager.getOne().Get("UI Root/Resolution/LongGongMainPanel/Body").transform;
        }
        go.SetActive(true);
        go.transform.localPosition= Vector3.zero;
        go.transform.localScale= Vector3.one;
        go.transform.localEulerAngles = Vector3.zero;
        // endPos is set here, before Start runs on the new object, so the target is in place
        // before any coin moves.
        go.GetComponent<DiaoLuoJinBi>().endPos =
            go.GetComponent<DiaoLuoJinBi>().GetLocalPosition(Pos);

        if (Game.GetOne().isPlayingBaoShiMiCheng_BingJing() || Game.GetOne().isPlayingBaoShiMiCheng())
            BaoShiMiCheng_SoundList.PlayMoney_Fly();
    }
   

    IEnumerator ProductCoins()
    {
        for (int i = 0; i < maxCount; i++)
        {
            // The check runs at the top of each pass. A pass that finds 20 or more coins waits
            // 0.15 s and starts the fly-off instead of spawning more.
            if (totalCount < maxCount)
            {
                EmisionCoin();
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.15f);
                StartCoroutine(MoveCoins());
                break;
            }
        }
    }

    IEnumerator MoveCoins()
    {
        float waitTotalTime = 0;
        float durExtTime = 0.4f;
        foreach (var item in lstCoins)
        {
            TweenPosition tween;
            if (item.GetComponent<TweenPosition>())
                tween = item.GetComponent<TweenPosition>();
            else
                tween = item.AddComponent<TweenPosition>();
            tween.from = item.transform.localPosition;
            tween.to = endPos;
            tween.style = UITweener.Style.Once;
            // Each coin gets its own random curve, pinned at (0,0) and (1,1) with three random
            // keys between them, so coins move at different speeds. A middle key can dip below 0,
            // e.g. -0.15, which briefly pulls a coin away from the target.
            AnimationCurve curve = new AnimationCurve();
            Keyframe[] keyss =
            {
                new Keyframe(0, 0),
                new Keyframe(UnityEngine.Random.Range(0.15f, 0.3f), UnityEngine.Random.Range(-0.15f, 0.3f)),
                new Keyframe(UnityEngine.Random.Range(0.3f, 0.6f), UnityEngine.Random.Range(0.3f, 0.6f)),
                new Keyframe(UnityEngine.Random.Range(0.6f, 1), UnityEngine.Random.Range(0.6f, 1)),
                new Keyframe(1, 1)
            };
            curve.keys = keyss;
            tween.animationCurve = curve;
            tween.duration = durExtTime;
            // Each later coin flies 0.01 s longer. With 22 coins, coin k takes 0.4 + 0.01k
            // seconds, so the last takes 0.61 s; with the 0.035 s stagger, the left-most coins
            // land first.
            durExtTime += 0.01f;
            tween.ResetToBeginning();
            tween.enabled = true;
            tween.PlayForward();
            yield return new WaitForSeconds(0.035f);
        }

        // After the loop, durExtTime holds one step past the last duration (0.62 s for 22 coins),
        // so every tween has finished before the coins are destroyed.
        waitTotalTime = durExtTime;
        yield return new WaitForSeconds(waitTotalTime);

        totalCount = 0;
        foreach (var item in lstCoins)
        {
            Destroy(item);
        }

        lstCoins.Clear();
        Destroy(gameObject);
    }

    private void EmisionCoin()
    {
        // Integer Range excludes the max, so each call adds 1 to 4 coins.
        var pieces = UnityEngine.Random.Range(1, 5);
        totalCount += pieces;
        for (int i = 0; i < pieces; i++)
        {
            var item = Instantiate(coin);
            item.SetActive(true);
            item.transform.parent = transform;

            item.transform.localEulerAngles = Vector3.zero;
            //随机生成金币，X坐标随机-300到300，Y坐标-30到30
            var randomPosition =
                new Vector3(UnityEngine.Random.Range(-300, 300), UnityEngine.Random.Range(-30, 30), 0);
            item.transform.localPosition = randomPosition;
            item.transform.localScale = Vector3.one;
            // In the two BingJing modes coins are drawn at double size.
            if (Game.GetOne().isPlayingDaNaoLongGong_BingJing() || Game.GetOne().isPlayingBaoShiMiCheng_BingJing())
            {
                item.transform.localScale = Vector3.one * 2;
            }
            // Random start frame from 0 to 8 keeps coins from animating in step.
            item.GetComponent<PlaySequenceFrame>().startOffset = UnityEngine.Random.Range(0, 9);
            // LoopCoinUpDown reads the coin's current localPosition, so it must run after the
            // position above is set.
            LoopCoinUpDown(item);
            lstCoins.Add(item);
        }

        // The whole list is re-sorted after each batch, so MoveCoins' left-to-right order also
        // covers coins from earlier calls.
        lstCoins.Sort((a, b) => a.transform.localPosition.x.CompareTo(b.transform.localPosition.x));
    }

    private void Start()
    {
        // This setup must finish before ProductCoins clones the template, because each clone
        // copies the template's PlaySequenceFrame values.
        curve = coin.GetComponent<TweenPosition>().animationCurve;
        coin.GetComponent<PlaySequenceFrame>().spriteNamePrefix = "gold_";
        coin.GetComponent<PlaySequenceFrame>().maxFrame = 12;
        coin.GetComponent<PlaySequenceFrame>().framePerSec = 12;
        Debug.LogError(Game.GetOne().GetGameType());
        // The BingJing modes switch to a different sprite sequence with 16 frames at 16 fps
        // instead of 12 at 12.
        if (Game.GetOne().isPlayingDaNaoLongGong_BingJing() || Game.GetOne().isPlayingBaoShiMiCheng_BingJing())
        {
            coin.GetComponent<PlaySequenceFrame>().spriteNamePrefix = "0";
            coin.GetComponent<PlaySequenceFrame>().maxFrame = 16;
            coin.GetComponent<PlaySequenceFrame>().framePerSec = 16;
            Debug.LogError("111111");

        }

        StartCoroutine(ProductCoins());
    }

    /// <summary>
    /// 金币上下循环移动
    /// </summary>
    /// <param name="item"></param>
    private void LoopCoinUpDown(GameObject item)
    {
        TweenPosition tween;
        if (item.GetComponent<TweenPosition>())
            tween = item.GetComponent<TweenPosition>();
        else
            tween = item.AddComponent<TweenPosition>();
        tween.from = item.transform.localPosition;
        // The bob target lies within ±30 in x and 100 to 120 above in y, capped at 180. A coin at
        // y = 10 bobs to a y between 110 and 130.
        float toX = UnityEngine.Random.RandomRange(item.transform.localPosition.x - 30,
            item.transform.localPosition.x + 30);
        float toY = UnityEngine.Random.RandomRange(item.transform.localPosition.y + 100,
            item.transform.localPosition.y + 120 > 180 ? 180 : item.transform.localPosition.y + 120);
        tween.to = new Vector3(toX, toY, 0);
        // Loop style restarts from 'from' each cycle, so the coin rises repeatedly. This lasts
        // until MoveCoins replaces from, to and style on the same TweenPosition.
        tween.style = UITweener.Style.Loop;
        Keyframe[] keys = curve.keys;
        tween.animationCurve = curve;
        tween.duration = UnityEngine.Random.Range(1.8f, 2.5f);
        tween.ResetToBeginning();
        tween.enabled = true;

        tween.PlayForward();
    }
    
    //世界坐标到UI界面坐标
    public Vector3 GetLocalPosition(GameObject btu)
    {
        // Converts btu's world position into UI Root/Resolution local space. It clones btu, puts
        // the clone at the same world position and reparents it (SetParent keeps world position by
        // default), so the clone's localPosition is the answer. Destroy is deferred to the end of
        // the frame.
        GameObject tempObj = Instantiate(btu);

        tempObj.transform.position = btu.transform.position;

        tempObj.transform.SetParent(GameObject.Find("UI Root/Resolution").transform);
        tempObj.transform.localEulerAngles = Vector3.zero;
        tempObj.transform.localScale = Vector3.one;

        Vector3 v = tempObj.transform.localPosition;

        Destroy(tempObj);

        return v;
    }
}
