/*
 * Pops up a floating number at a transform. Show clones the LabelAnimation template from the
 * NewPaTa panel and parents it under the target, and SetData picks how the value is displayed.
 * Every copy destroys itself after 1.5 seconds through DestroyLabelAim. For positive values, the
 * position tween's finish callback can destroy it first.
 */
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.NewPaTa;
using UnityEngine;
using SOLMEREN.Lib;

public class LabelAnimationPanel : MonoBehaviour
{
    public UILabel label;
    public UILabel label_1;
    public HUDText HUD;
    public HUDText HUD_1;

    public static void Show(Transform trans, long num, int dir = 1, bool isHD = false)
    {
        GameObject View = Global.FindChild(NewPaTaController.Instance.mNewPaTaPanel.transform, "LabelAnimation");
        GameObject LabelAnimation = GameObject.Instantiate(View) as GameObject;
        LabelAnimation.transform.parent = trans;
        LabelAnimation.transform.localPosition = trans.localPosition;
        // A dir of -1 flips the copy 180 degrees on X, and the same dir also sets which way the
        // tween moves.
        LabelAnimation.transform.localEulerAngles = dir == -1 ? new Vector3(180, 0, 0) : Vector3.zero;
        LabelAnimation.transform.localScale = Vector3.one;
        LabelAnimation.GetComponent<UIPanel>().sortingOrder = 300;
        LabelAnimation.GetComponent<LabelAnimationPanel>().SetData(num, dir, isHD);
    }

    private void SetData(long text, int dir, bool isHD)
    {
        gameObject.SetActive(true);
        if (isHD)
        {
            // The value is negated for display, so a text of -50 is shown as 吸收50.
            HUD_1.Add("吸收" + (-text), default(Color), 0.001f);
        }
        else
        {
            // Positive values rise 150 × dir units after 0.4 s and fade from alpha 1 to 0 after
            // 0.5 s, shown on label_1 with a leading plus. Zero and negative values go to the HUD
            // text instead.
            if (text > 0)
            {
                TweenPosition TP = GetComponent<TweenPosition>();
                TP.from = transform.localPosition;
                TP.to = transform.localPosition + new Vector3(0, 150 * dir, 0);
                TP.delay = 0.4f;
                TP.ResetToBeginning();
                TP.enabled = true;
                TP.AddOnFinished(delegate ()
                {
                    Destroy(gameObject);
                });
                TP.PlayForward();
                TweenAlpha TA = GetComponent<TweenAlpha>();
                TA.from = 1;
                TA.to = 0;
                TA.delay = 0.5f;
                TA.ResetToBeginning();
                TA.enabled = true;
                TA.PlayForward();
                if (text > 0)
                {
                    label_1.text = "+" + text;
                    label_1.gameObject.SetActive(true);
                }
                else
                {
                    label.text = text + string.Empty;
                    label.gameObject.SetActive(true);
                }
            }
            else
            {
                HUD.Add(text, default(Color), 0.001f);
            }
        }
        StartCoroutine(DestroyLabelAim());
    }

    private IEnumerator DestroyLabelAim()
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(gameObject);
    }
}
