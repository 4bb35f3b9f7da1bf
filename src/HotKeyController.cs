/*
 * Maps keyboard keys to game actions and polls them every frame. Start fills a key-down table and
 * a key-up table, choosing skill keys by game mode (DaJiang, DuiKang, LongGong or the default
 * set). It always adds the arrow keys, Space and Escape. Update calls each handler whose key went
 * down or up this frame, but only during Buyu play with a SkillPanel present, or during LongGong.
 * The Buyu handlers act only while the static state is Free, and skill handlers also need the
 * matching skill button to be active.
 */
using Demo;
using Demo.Buyu.View;
using Demo.Common.Model;
using Demo.LongGong.View;
using System.Collections.Generic;
using UnityEngine;

public class HotKeyController : MonoBehaviour
{
    public delegate void KeyEvent();

    /// <summary>
    /// Shared by all instances. Handlers compare it with Free, and OnChatBox compares it with
    /// window.
    /// </summary>
    public static HotKeyState state;
    private Dictionary<KeyCode, KeyEvent> keyDownEventMap = new Dictionary<KeyCode, KeyEvent>();
    private Dictionary<KeyCode, KeyEvent> keyUpEventMap = new Dictionary<KeyCode, KeyEvent>();
    /// <summary>
    /// Set in Start, so GetOne returns null until this component has started.
    /// </summary>
    public static HotKeyController instance = null;

    /// <summary>
    /// Uses Add, which throws on a key already present. The keys within each branch are distinct
    /// and do not overlap the common keys added after the branch.
    /// </summary>
    void Start()
    {
        instance = this.gameObject.GetComponent<HotKeyController>();
        if (Game.GetOne().isPlayingDaJiangType())
        {
            keyDownEventMap.Add(KeyCode.T, new KeyEvent(OnKuangBao));
            keyDownEventMap.Add(KeyCode.R, new KeyEvent(OnSuoDing));
            keyDownEventMap.Add(KeyCode.Y, new KeyEvent(OnKuangBao2));
        }
        else if (Game.GetOne().isPlayingDuiKangType())
        {
            keyDownEventMap.Add(KeyCode.Q, new KeyEvent(OnZhaoHuan));
            keyDownEventMap.Add(KeyCode.R, new KeyEvent(OnSuoDing));
        }
        else if (Game.GetOne().isPlayingLongGong())
        {
            keyDownEventMap.Add(KeyCode.Q, OnHuoJianQiang);
            keyDownEventMap.Add(KeyCode.W, OnQianKunQuan);
            keyDownEventMap.Add(KeyCode.E, OnBaoTa);
            keyDownEventMap.Add(KeyCode.R, OnJinGuBang);
        }
        else
        {
            keyDownEventMap.Add(KeyCode.Q, new KeyEvent(OnZhaoHuan));
            keyDownEventMap.Add(KeyCode.W, new KeyEvent(OnZhaDan));
            keyDownEventMap.Add(KeyCode.E, new KeyEvent(OnBingDong));
            keyDownEventMap.Add(KeyCode.R, new KeyEvent(OnSuoDing));
            keyDownEventMap.Add(KeyCode.T, new KeyEvent(OnKuangBao));
            keyDownEventMap.Add(KeyCode.Y, new KeyEvent(OnKuangBao2));
        }
        keyDownEventMap.Add(KeyCode.UpArrow, new KeyEvent(OnPaoAdd));
        keyDownEventMap.Add(KeyCode.DownArrow, new KeyEvent(OnPaoDec));
        keyDownEventMap.Add(KeyCode.LeftArrow, new KeyEvent(OnPaoLeft));
        keyDownEventMap.Add(KeyCode.RightArrow, new KeyEvent(OnPaoRight));
        keyDownEventMap.Add(KeyCode.Space, new KeyEvent(OnStartFire));
        keyUpEventMap.Add(KeyCode.Space, new KeyEvent(OnEndFire));
        keyUpEventMap.Add(KeyCode.Escape, OnEsc);
    }

    public static HotKeyController GetOne()
    {
        return instance;
    }

    /// <summary>
    /// Both setters replace any handler already bound to the key instead of throwing, so callers
    /// can override the bindings made in Start. Don't call them from inside a handler: Update is
    /// enumerating the maps at that point, and changing a dictionary during enumeration throws.
    /// </summary>
    public void SetKeyUp(KeyCode key, KeyEvent method)
    {
        keyUpEventMap[key] = method;
    }

    public void SetKeyDown(KeyCode key, KeyEvent method)
    {
        keyDownEventMap[key] = method;
    }

    #region Event
    #region skill
    /// <summary>
    /// Each skill handler calls the same SkillPanel action a click would, passing null for the
    /// button. It does so only when that skill's button object is active.
    /// </summary>
    void OnZhaoHuan()
    {
        if (state == HotKeyState.Free)
        {
            if (SkillPanel.GetOne().SkillZhaoHuan.activeSelf)
            {
                SkillPanel.GetOne().OnZhaoHuan(null);
            }
        }
    }

    void OnZhaDan()
    {
        if (state == HotKeyState.Free)
        {
            if (SkillPanel.GetOne().SkillZhaDan.activeSelf)
            {
                SkillPanel.GetOne().OnZhaDan(null);
            }
        }
    }

    void OnBingDong()
    {
        if (state == HotKeyState.Free)
        {
            if (SkillPanel.GetOne().SkillBingDong.activeSelf)
            {
                SkillPanel.GetOne().OnBingDong(null);
            }
        }
    }

    void OnSuoDing()
    {
        if (state == HotKeyState.Free)
        {
            if (SkillPanel.GetOne().SkillSuoDing.activeSelf)
            {
                SkillPanel.GetOne().OnSuoDing(null);
            }
        }
    }

    void OnKuangBao()
    {
        if (state == HotKeyState.Free)
        {
            if (SkillPanel.GetOne().SkillKuangBao.activeSelf)
            {
                SkillPanel.GetOne().OnKuangBao(null);
            }
        }
    }
    void OnKuangBao2()
    {
        if (state == HotKeyState.Free)
        {
            if (SkillPanel.GetOne().SkillKuangBao2.activeSelf)
            {
                SkillPanel.GetOne().OnKuangBao2(null);
            }
        }
    }
    #endregion

    void OnPaoAdd()
    {
        if (state == HotKeyState.Free)
        {
            Pao.GetRolePao().OnAddCannonBullet(null);
        }
    }

    void OnPaoDec()
    {
        if (state == HotKeyState.Free)
        {
            Pao.GetRolePao().OnDecCannonBullet(null);
        }
    }

    /// <summary>
    /// Left and right turn the role's cannon by 0.2 rad, about 11.5 degrees.
    /// </summary>
    void OnPaoLeft()
    {
        if (state == HotKeyState.Free)
        {
            UpdateRotation(0.2f);
        }
    }

    void OnPaoRight()
    {
        if (state == HotKeyState.Free)
        {
            UpdateRotation(-0.2f);
        }
    }

    /// <summary>
    /// Adds hudu to the role cannon's angle and clamps it to 5°–175°. Example: at 174° (about 3.037
    /// rad), adding 0.2 gives about 3.237 rad, which is cut back to 175° (about 3.054 rad).
    /// </summary>
    void UpdateRotation(float hudu = 0.0f)
    {
        Pao.GetRolePao().RotationHudu += hudu;
        Pao.GetRolePao().RotationHudu = Mathf.Min(Pao.GetRolePao().RotationHudu, Demo.Lib.PositionUtil.Jiaodu2Hudu(175));
        Pao.GetRolePao().RotationHudu = Mathf.Max(Pao.GetRolePao().RotationHudu, Demo.Lib.PositionUtil.Jiaodu2Hudu(5));
        Vector3 dir;
        dir = new Vector3();
        dir.y = 20f;
        dir.x = Mathf.Tan(Pao.GetRolePao().RotationHudu) * dir.y;
        dir = dir + new Vector3(1430, 30);
    }

    void OnStartFire()
    {
        if (state == HotKeyState.Free)
        {
        }
    }

    void OnEndFire()
    {
        if (state == HotKeyState.Free)
        {
        }
    }

    // Disabled for Russian ver.
    void OnChatBox()
    {
        if (!Game.GetOne().isPlayingBuyu())
        {
            return;
        }
        if (state == HotKeyState.window)
        {
        }
    }

    /// <summary>
    /// Toggles the menu when a MenuPanel exists. It is bound to the release of Escape, not the
    /// press.
    /// </summary>
    public static void OnEsc()
    {
        if (MenuPanel.GetOne() != null)
        {
            MenuPanel.GetOne().OnToggle(null);
        }
    }

    /// <summary>
    /// The LongGong handlers trigger skill buttons 0–3 directly, with no state check.
    /// </summary>
    public static void OnHuoJianQiang()
    {
        SkillButton.GetById(0).onSkill(null);
    }

    public static void OnQianKunQuan()
    {
        SkillButton.GetById(1).onSkill(null);
    }

    public static void OnBaoTa()
    {
        SkillButton.GetById(2).onSkill(null);
    }

    public static void OnJinGuBang()
    {
        SkillButton.GetById(3).onSkill(null);
    }

    #endregion
    /// <summary>
    /// Key-down handlers run before key-up handlers. Every matching key in a frame fires its own
    /// handler.
    /// </summary>
    void Update()
    {
        if ((Demo.Main.IsBuyuGaming() && SkillPanel.GetOne() != null) || Game.GetOne().isPlayingLongGong())
        {
            foreach (var keyEvent in keyDownEventMap)
            {
                if (Input.GetKeyDown(keyEvent.Key))
                {
                    keyEvent.Value();
                }
            }

            foreach (var keyEvent in keyUpEventMap)
            {
                if (Input.GetKeyUp(keyEvent.Key))
                {
                    keyEvent.Value();
                }
            }
        }
    }
}
