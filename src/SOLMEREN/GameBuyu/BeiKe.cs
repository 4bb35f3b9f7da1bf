/*
 * A shell fish that, on every 150th update, may play its cute animation and show one of two
 * translated speech lines in labelSpeech. It then re-runs _init 2.5 seconds later.
 */
namespace SOLMEREN.GameBuyu
{
    using SOLMEREN.Lib;
    using System;
    using UnityEngine;

    public class BeiKe : FishBase
    {
        public UILabel labelSpeech;
        private int subClassFrame;
        private string str1 = "抓住我有机率获得珍珠哟~";
        private string str2 = "珍珠可以兑换各种奖励哟~";

        protected override void _init()
        {
            base._init();
            this.labelSpeech.gameObject.SetActive(true);
        }

        protected override void SubClassUpdate()
        {
            this.subClassFrame++;
            if ((this.subClassFrame % 150) == 0)
            {
                // Range(0,100) yields 0–99: 91–99 picks str1, 81–90 picks str2, and 0–80 does
                // nothing.
                int num = UnityEngine.Random.Range(0, 100);
                if (num > 80)
                {
                    base.animateCute();
                    if (this.labelSpeech != null)
                    {
                        // The label stays hidden while the new text is set. The delayed _init
                        // calls base._init again and turns the label back on.
                        this.labelSpeech.gameObject.SetActive(false);
                        if (num > 90)
                        {
                            GalveDor.TextAddFunc.SetText(this.labelSpeech, SOLMEREN.Lib.YLanguage.Translate(this.str1));
                        }
                        else
                        {
                            GalveDor.TextAddFunc.SetText(this.labelSpeech, SOLMEREN.Lib.YLanguage.Translate(this.str2));
                        }
                        DelayedTask.Instance.AddDelayedTask(new DelayedTask.DelayedTaskDelegate(this._init), 2.5f);
                    }
                }
            }
        }
    }
}
