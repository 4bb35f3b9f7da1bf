/*
 * Draws an on-screen debug overlay showing Unity Profiler memory figures, the number of Transform
 * objects found in the scene, and an average frame rate. Update counts frames and, once more than
 * fpsMeasuringDelta seconds have built up, turns that count into an FPS figure and recounts
 * Transforms. OnGUI only reads those cached values, so the overlay changes about every two seconds
 * rather than every frame. Init sets the horizontal position; until it is called, guix stays 0 and
 * the labels sit at the left edge.
 */
using UnityEngine;

using UnityEngine.Profiling;

public class PhoneToolCtrl : MonoBehaviour {

    private float timePassed;
    public float fpsMeasuringDelta = 2f;
    private static PhoneToolCtrl self = null;
    private int m_FrameCount;
    private float m_FPS;
    private int objs;

    private float guix;
    /// <summary>
    /// Bytes per megabyte (1024 × 1024), used to turn Profiler byte counts into megabytes.
    /// </summary>
    float ByteToM = 1048576f;

    private float startY, upY,addY=40;
    /// <summary>
    /// Lazily creates a GameObject carrying this component on first access. DontDestroyOnLoad keeps
    /// it alive across scene loads, so later calls return the same instance.
    /// </summary>
    public static PhoneToolCtrl instance
    {
        get
        {
            if (null == self)
            {
                GameObject tObj = new GameObject("BuryingPointManager");
                DontDestroyOnLoad(tObj);
                self = tObj.AddComponent<PhoneToolCtrl>();
            }
            return self;
        }
    }

    public void Init()
    {
        timePassed = 0;
        // Integer division happens before the subtraction. For example, a 1080-pixel-wide screen
        // gives 540 - 240 = 300.
        guix = Screen.width / 2 - 240;
    }

    void Update()
    {
        m_FrameCount = m_FrameCount + 1;
        timePassed = timePassed + Time.deltaTime;

        if (timePassed > fpsMeasuringDelta)
        {
            // This is the average over the whole window. For example, 120 frames over 2.02 s gives
            // about 59.4 FPS. Both counters then restart from zero.
            m_FPS = (m_FrameCount / timePassed);
            timePassed = 0;
            m_FrameCount = 0;
            // The scene-wide search runs only once per measuring window, not every frame.
            objs = FindObjectsOfType<Transform>().Length;
        }
    }
    void OnGUI()
    {
        GUIStyle style = new GUIStyle();
        style.normal.background = null;    //设置背景填充  
        style.normal.textColor = new Color(1f, 1f, 1f);   //设置字体颜色  
        style.fontSize = 30;       //字体大小  
        // Reset on every GUI pass so each label goes addY (40) pixels below the previous one,
        // starting at the top.
        upY = 0f;
        GUI.Label(new Rect(guix, upY, 200, 200), "AllM: " + Profiler.GetTotalAllocatedMemory() / ByteToM + "M", style);
        upY += addY;
        GUI.Label(new Rect(guix, upY, 200, 200), "ResM: " + Profiler.GetTotalReservedMemory() / ByteToM + "M", style);
        upY += addY;
        GUI.Label(new Rect(guix, upY, 200, 200), "UnuM: " + Profiler.GetTotalUnusedReservedMemory() / ByteToM + "M", style);
        upY += addY;
        GUI.Label(new Rect(guix, upY, 200, 200), "MonoH: " + Profiler.GetMonoHeapSize() / ByteToM + "M", style);
        upY += addY;
        GUI.Label(new Rect(guix, upY, 200, 200), "MonoU: " + Profiler.GetMonoUsedSize() / ByteToM + "M", style);
        upY += addY;
        GUI.Label(new Rect(guix, upY, 200, 200), "objs: " + objs, style);


        upY += addY;
        GUI.Label(new Rect(guix, upY, 200, 200), "FPS: " + m_FPS, style);
    }

}
