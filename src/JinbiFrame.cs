/*
 * Animates reward coins that hop around their start point, fall to endPos and are then pooled. The
 * last coin of a burst credits the gain to the player's cannon. showCoin spreads a row of coins
 * with staggered delays and calls GetOne for each. GetOne reuses or creates a coin under
 * 2DUI/JinbiPanel and fills in its fields. Start picks the visible sprite from the game mode and
 * launches delayStart. delayStart runs an iTween path and a scale pop, then schedules Luoru, which
 * tweens the coin to endPos and calls Disapear. Disapear plays sounds, credits addGold on the last
 * own coin, and pools or destroys the object 0.1 s later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo;
using Demo.Lib;
using Demo.Common.Model;
using Demo.GameBuyu;
using Demo.Buyu.Model;
using Demo.Buyu.View;
using Demo.Common.View;

public class JinbiFrame : MonoBehaviour
{
	public PlaySequenceFrameOld spriteJinbi;   
	public UISprite spriteMoJing;
	public UISprite mBingJing;


    protected float speed;
    protected Vector3 offset;
    public Vector3 endPos;
    public Vector3 startPos;
    protected List<Vector3> pathPos = new List<Vector3>();
    private bool isSelf = true;
    private float startDelay = 0f;
    /// <summary>
    /// Base time unit: the hop path lasts four units (1.2 s) and each scale step lasts one unit.
    /// </summary>
    private float jumpUnitTime = 0.3f;
    /// <summary>
    /// Set only on the final coin of a showCoin burst; together with addGold it triggers the
    /// cannon's gain display.
    /// </summary>
    private bool isLastOne = false;
    private long addGold = 0;

    private bool isJin = true;
    public static List<GameObject> JinbiPool = new List<GameObject>();

    public static void Clear()
    {
        foreach (GameObject obj in JinbiPool)
            Object.Destroy(obj);
        JinbiPool.Clear();
    }

    void Start()
    {
        // The game mode decides which of the three sprites is visible. JuLong shows spriteMoJing,
        // BingJing shows mBingJing, and any other mode shows the animated coin.
        if (Game.GetOne().isPlayingJuLong())
        {
            spriteJinbi.gameObject.SetActive(false);
            spriteMoJing.gameObject.SetActive(true);
            mBingJing.gameObject.SetActive(false);

        }
        else if (Game.GetOne().isPlayingBingJing())
        {
            spriteJinbi.gameObject.SetActive(false);
            spriteMoJing.gameObject.SetActive(false);
            mBingJing.gameObject.SetActive(true);
        }
        else
        {
            spriteJinbi.gameObject.SetActive(true);
            spriteMoJing.gameObject.SetActive(false);
            mBingJing.gameObject.SetActive(false);
        }
        // The frame prefix picks the gold or silver sequence of the coin animation.
        if (isJin)
        {
            spriteJinbi.spriteNamePrefix = "gold_";
        }
        else
        {
            spriteJinbi.spriteNamePrefix = "silver_";
        }
        StartCoroutine(delayStart());
    }

    void Disapear ()
    {
        // Own coins play the coin sound twice, 0.1 s apart.
        if (isSelf)
        {
            SoundCommon.PlayCoin0();
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => {
                SoundCommon.PlayCoin0();
            }), 0.1f);
            // Only the last coin credits addGold, so the gain is shown once per burst, when that
            // coin lands.
            if(isLastOne && Main.IsBuyuGaming())
            {
                if(Pao.GetRolePao())
                {
                    Pao.GetRolePao().SetGainCoin(addGold);
                    Pao.GetRolePao().GoldScaleAnimate();
                }
            }
        }
        // Pooling is deferred by 0.1 s. Up to 20 coins are kept, moved to x=3000 with their tweens
        // cancelled, and any extras are destroyed.
        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => { 
            if (JinbiPool.Count < 20) 
            {
                JinbiPool.Add(this.gameObject);
                this.gameObject.transform.localPosition = new Vector3(3000, 0, 0);
                this.spriteJinbi.enabled = false;
                LeanTween.cancel(this.gameObject);
            }
            else
            {
                Object.Destroy(this.gameObject);
            }
            return;
        }), 0.1f);
    }
    void Luoru()
    {

        Vector3 distance = endPos - transform.localPosition;
        // Fall time is the Manhattan distance times 0.0005. For example, dx=600 and dy=400 give
        // 0.5 s, which runs after a 0.2 s delay.
        float time = (Mathf.Abs(distance.x) + Mathf.Abs(distance.y)) * 0.0005f;

        LeanTween.moveLocal(this.gameObject, endPos, time).setEase(LeanTweenType.linear).setDelay(0.2f).
            setOnComplete(Disapear);
    }
    
    IEnumerator delayStart()
    {
        yield return new WaitForSeconds(startDelay); 
        // The path is rebuilt on each run because pooled coins still hold the previous list.
        pathPos.Clear();
        Vector3 v = startPos;
        pathPos.Add(new Vector3(v.x, v.y - 50, 0) + offset);
        pathPos.Add(new Vector3(v.x, v.y + 75, 0) + offset);
        pathPos.Add(new Vector3(v.x, v.y + 150, 0) + offset);
        pathPos.Add(v + offset);
        pathPos.Add(new Vector3(v.x, v.y + 75, 0) + offset);
        pathPos.Add(new Vector3(v.x, v.y, 150) + offset);
        pathPos.Add(v + offset);


        // The path is run in local space over four jump units. movetopath false means iTween adds
        // no leg from the current position to the first point.
        Hashtable args = new Hashtable();
        args.Add("path", pathPos.ToArray());
        args.Add("movetopath", false);
        args.Add("time", jumpUnitTime * 4);
        args.Add("isLocal", true);
        args.Add("easeType", iTween.EaseType.linear);
        iTween.MoveTo(this.gameObject, args);

        // Luoru starts 0.1 s after the hop path should finish, so the two movement tweens do not
        // overlap.
        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
        {
            Luoru();
            return;
        }), jumpUnitTime * 4 + 0.1f);
        // Scale pops from 0.1 to 1.2 in one unit, then ScaleToMin brings it to 1 in another unit.
        transform.localScale = Vector3.one * 0.1f;
        Hashtable args1 = new Hashtable();
        args1.Add("scale", Vector3.one * 1.2f);
        args1.Add("time", jumpUnitTime);
        args1.Add("easeType", iTween.EaseType.linear);
        args1.Add("oncomplete", "ScaleToMin");
        iTween.ScaleTo(this.gameObject, args1);
        this.spriteJinbi.enabled = true;
    }
    void ScaleToMin()
    {
        Hashtable args = new Hashtable();
        args.Add("scale", Vector3.one);
        args.Add("time", jumpUnitTime);
        args.Add("easeType", iTween.EaseType.linear);
        iTween.ScaleTo(this.gameObject, args);
    }
    public static void GetOne(Vector3 v, Vector3 endPos, Vector3 offset, bool isJin = false, bool isSelf = true, float delay = 0, bool isLastOne = false, long lastAddGold = 0)
    {
        // Runs only while Buyu gaming or in LongGong mode. It gives up when nothing is pooled and
        // 2DUI/JinbiPanel is missing.
        if(Main.IsBuyuGaming() == false && Game.GetOne().isPlayingLongGong() == false)
            return;
        
        bool flag = false;

        GameObject go = null;
        if (JinbiPool.Count > 0)
        {
            go = JinbiPool[0];
            JinbiPool.RemoveAt(0);
        }
        else //池子里没有躺着的垃圾了
        {
            if (GOManager.getOne().Get("2DUI/JinbiPanel") == null)
                return;
            flag = true;
            GameObject temp = ResManager.getOne().Load(ResKey.Buyu_JinbiPrefab_Jinbi_Frame) as GameObject;

            go = Object.Instantiate(temp) as GameObject;
            go.transform.parent = GOManager.getOne().Get("2DUI/JinbiPanel").transform;
            go.name = "jinbi";
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
        // Rotation and z are reset for reused coins as well; startPos keeps z at 0 for the path.
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localPosition = new Vector3(v.x, v.y, 0);

        JinbiFrame jb = go.GetComponent<JinbiFrame>();
        jb.startPos = new Vector3(v.x, v.y, 0);
        jb.offset = offset;
        jb.endPos = endPos;
        jb.isSelf = isSelf;
        jb.startDelay = delay;
        jb.isJin = isJin;
        jb.isLastOne = isLastOne;
        jb.addGold = lastAddGold;

        // Unity calls Start once per component, so reused coins need it called by hand; new coins
        // get it from Unity after these fields are set.
        if (flag == false)
            jb.Start();
        if (isSelf)
        {
            SoundCommon.PlayCoin();
        }
    }

    public static void showCoin(Vector3 v,  Vector3 endPos, int num, bool isJin = false, bool isSelf = true, int solidNum = 0,long addGoldNum = 0)
    {
        if (solidNum != 0)
        {
            num = solidNum;
        }
        else
        {
            // Without solidNum, num is clamped to 3..8.
            num = Mathf.Max(3, num);
            num = Mathf.Min(8, num); 
        }
        Vector3 offset = Vector3.zero;
        int unit = 80;
        for (int i = 0; i < num; i++)
        {
            // Offsets centre the row on v: num=4 gives -160, -80, 0 and 80 along x, with delays of
            // 0, 0.08, 0.16 and 0.24 s.
            offset = new Vector3((i * unit) - (num * unit / 2), 0, 0);
            bool flag = false;
            // Only the last coin gets isLastOne, so only that coin carries addGoldNum to the
            // cannon.
            if(i == num-1)
            {
                flag = true;
            }
            GetOne(v, endPos, offset, isJin, isSelf, i* 0.08f, flag, addGoldNum);
        }
    }
}
