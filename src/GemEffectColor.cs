/*
 * Colors and plays a gem's flash and bomb particle effects according to the GemColor it is given.
 * ChooseGemColor turns on the flash effect and recolors it. ShowBomb later, after a delay, swaps
 * the flash for the bomb effect, recolors that, and destroys the parent GameObject once the bomb
 * particles have run. Both entry points first store their isS flag in isSpecial, which the color
 * setters read to decide whether the kuang frame and the yan, baoshi and ray children of
 * bomb_special get colored and shown. A GemColor outside the five handled cases leaves every
 * effect uncolored.
 */
using UnityEngine;
using SOLMEREN.Lib;

public class GemEffectColor : MonoBehaviour
{
    public GameObject effect_flash;
    public GameObject effect_bomb;
    public GameObject flash_kuang;
    public GameObject bomb_special;

    /// <summary>
    /// Indexed by the bomb switch in case order: green 0, blue 1, yellow 2, red 3, purple 4. An
    /// array with fewer entries throws when the missing color is bombed.
    /// </summary>
    public UITexture[] tex_color;//0-4

    public float time;

    /// <summary>
    /// Shared by both effect paths. Each public entry point overwrites it before any setter reads
    /// it, so the flag from the most recent call wins.
    /// </summary>
    bool isSpecial = true;

    public void ChooseGemColor(GemColor color, bool isS = true)
    {
        // Stored before SetGemFlashColor runs, because SetKuangColor reads it while recoloring.
        isSpecial = isS;
        effect_flash.SetActive(true);
        //染色
        SetGemFlashColor(color);

    }

    /// <summary>
    /// s is added to a fixed 0.5 second delay, so s = 1 starts the bomb 1.5 seconds after the call.
    /// Nothing visible changes before then.
    /// </summary>
    public void ShowBomb(GemColor color, float s = 0f, bool isS = true)
    {
        isSpecial = isS;
        SOLMEREN.Lib.GlobalTaskQueue.AddTask
                (delegate()
                {
                    effect_flash.SetActive(false);
                    // The parent UISprite is looked up when the task runs, so the gem's sprite is
                    // recolored at the moment the bomb starts.
                    this.GetComponentInParent<UISprite>().color = ColorUtil.GetColorByString("FFFFFF01");
                    //染色
                    SetGemBombColor(color);
                    effect_bomb.SetActive(true);
                    // Measured after effect_bomb has been recolored and activated, so the destroy
                    // delay matches the bomb's particle length.
                    float timer = FxUtil.ParticleSystemLength(effect_bomb);
                    SOLMEREN.Lib.GlobalTaskQueue.AddTask
                        (delegate()
                        {
                            // Removes the parent object, which takes this component and both
                            // effects with it.
                            GameObject.Destroy(this.gameObject.transform.parent.gameObject);
                        }, timer, string.Empty);
                }, 0.5f + s, string.Empty);

    }

    /// <summary>
    /// SetKuangColor always leaves flash_kuang inactive, so this call is what makes the frame
    /// visible.
    /// </summary>
    public void ShowKuang()
    {
        flash_kuang.SetActive(true);
    }

    void SetGemFlashColor(GemColor gemType)
    {
        // Each case sets a primary and a secondary particle color plus the frame color. The
        // default case changes nothing.
        switch (gemType)
        {
            case GemColor.green:
                Set010203Color("60DB62", "90FF6D");
                SetKuangColor("2BC132FF");
                break;
            case GemColor.blue:
                Set010203Color("4277FF", "5899FF");
                SetKuangColor("2B64C1FF");
                break;
            case GemColor.yellow:
                Set010203Color("DDBE59", "D1973C");
                SetKuangColor("C1852BFF");
                break;
            case GemColor.red:
                Set010203Color("DB7E62", "FFA194");
                SetKuangColor("C12B2BFF");
                break;
            case GemColor.purple:
                Set010203Color("B061DD", "BA69DD");
                SetKuangColor("AC2BC1FF");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The top-level systems 01, 02 and 03 take color1, and each one's same-named child takes
    /// color2. A missing child makes Find return null, and the assignment then throws.
    /// </summary>
    void Set010203Color(string color1, string color2)
    {
        effect_flash.transform.Find("01").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color1);
        effect_flash.transform.Find("01/01").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color2);
        effect_flash.transform.Find("02").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color1);
        effect_flash.transform.Find("02/02").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color2);
        effect_flash.transform.Find("03").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color1);
        effect_flash.transform.Find("03/03").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color2);
    }

    void SetKuangColor(string color)
    {
        // The frame is always hidden first. When isSpecial is false its color is left untouched,
        // and it stays hidden until ShowKuang is called.
        flash_kuang.SetActive(false);
        if (isSpecial)
        {
            flash_kuang.GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color);
        }
    }

    void SetGemBombColor(GemColor gemType)
    {
        // Bomb coloring sets quan, glow01 to glow03 and dian on effect_bomb, and yan, baoshi and
        // ray on bomb_special. The last three are shown only when isSpecial is true.
        switch (gemType)
        {
            case GemColor.green:
                SetquanColor("139219FF");
                Setglow01Color("D2FFD8FF");
                Setglow02Color("EAFFECFF");
                Setglow03Color("E1FFE3FF");
                SetdianColor("22FF48FF");
                SetyanColor("024400FF");
                SetbaoshiColor(tex_color[0]);
                SetrayColor("70FF6BFF");
                break;
            case GemColor.blue:
                SetquanColor("0050BDFF");
                Setglow01Color("D2F9FFFF");
                Setglow02Color("EAFAFFFF");
                Setglow03Color("BCE4FFFF");
                SetdianColor("22C8FFFF");
                SetyanColor("00164BFF");
                SetbaoshiColor(tex_color[1]);
                SetrayColor("6BC3FFFF");
                break;
            case GemColor.yellow:
                SetquanColor("928413FF");
                Setglow01Color("FFFAD2FF");
                Setglow02Color("FFFEEAFF");
                Setglow03Color("FFFEE1FF");
                SetdianColor("FFD422FF");
                SetyanColor("442B00FF");
                SetbaoshiColor(tex_color[2]);
                SetrayColor("FFD66BFF");
                break;
            case GemColor.red:
                SetquanColor("FFD2D2FF");
                Setglow01Color("FFD2D2FF");
                Setglow02Color("FFEAEAFF");
                Setglow03Color("FFE1E1FF");
                SetdianColor("FF2254FF");
                SetyanColor("440000FF");
                SetbaoshiColor(tex_color[3]);
                SetrayColor("FF6B6BFF");
                break;
            case GemColor.purple:
                SetquanColor("8E209FFF");
                Setglow01Color("F9D2FFFF");
                Setglow02Color("FDEAFFFF");
                Setglow03Color("F7E1FFFF");
                SetdianColor("BC22FFFF");
                SetyanColor("350044FF");
                SetbaoshiColor(tex_color[4]);
                SetrayColor("EB6BFFFF");
                break;
            default:
                break;
        }
    }

    void SetquanColor(string color)
    {
        effect_bomb.transform.Find("quan").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color);
    }
    void Setglow01Color(string color)
    {
        effect_bomb.transform.Find("glow01").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color);
    }
    void Setglow02Color(string color)
    {
        effect_bomb.transform.Find("glow02").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color);
    }
    void Setglow03Color(string color)
    {
        effect_bomb.transform.Find("glow03").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color);
    }

    void SetdianColor(string color)
    {
        // dian gets a two-color start gradient through the main module. Each particle therefore
        // starts somewhere between the fixed color and the given one, not at a single solid color.
        ParticleSystem.MinMaxGradient startColor = new ParticleSystem.MinMaxGradient();
        startColor.mode = ParticleSystemGradientMode.TwoColors;
        startColor.colorMax = ColorUtil.GetColorByString("FFFFFFFF");
        startColor.colorMin = ColorUtil.GetColorByString(color);
        ParticleSystem.MainModule main = effect_bomb.transform.Find("dian").GetComponent<ParticleSystem>().main;
        main.startColor = startColor;
    }

    void SetyanColor(string color)
    {
        // yan, baoshi and ray follow the same pattern: hide, then recolor and re-show only when
        // isSpecial is true. A non-special bomb therefore plays without these children.
        bomb_special.transform.Find("yan").gameObject.SetActive(false);
        if (isSpecial)
        {
            bomb_special.transform.Find("yan").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color);
            bomb_special.transform.Find("yan").gameObject.SetActive(true);
        }
    }

    void SetbaoshiColor(UITexture tex)
    {
        bomb_special.transform.Find("baoshi").gameObject.SetActive(false);
        if (isSpecial)
        {
            // baoshi is not tinted. Instead it takes the chosen UITexture's image as the main
            // texture of its renderer's material.
            bomb_special.transform.Find("baoshi").GetComponent<ParticleSystemRenderer>().material.mainTexture = tex.mainTexture;
            bomb_special.transform.Find("baoshi").gameObject.SetActive(true);
        }
    }

    void SetrayColor(string color)
    {
        bomb_special.transform.Find("ray").gameObject.SetActive(false);
        if (isSpecial)
        {
            bomb_special.transform.Find("ray").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color);
            bomb_special.transform.Find("ray").gameObject.SetActive(true);
        }
    }
}
