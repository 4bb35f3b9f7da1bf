/*
 * One reel column. FixedUpdate scrolls its holders downward and wraps each back to the top. Spin
 * speeds them up through SymbolHolder. Stop snaps each holder to a row and writes the result into
 * the one that lands one row below the origin.
 */
using SOLMEREN.Lib;
namespace SOLMEREN.LaBa
{
    using DG.Tweening;
    using System.Collections.Generic;
    using UnityEngine;

    public class Reel : MonoBehaviour
    {
        public int curIndex;
        public List<SymbolHolder> holders;

        private void FixedUpdate()
        {
            for (int i = 0; i < this.holders.Count; i++)
            {
                SymbolHolder holder = this.holders[i];
                if (holder.speed > 0f)
                {
                    // Example with row height 200 and three holders, so maxY is -600: a holder
                    // reaching -470 gives -670 < -600, so it moves up by 600 to 130.
                    float y = holder.y - (holder.speed * Time.fixedDeltaTime);
                    if ((y - this.spacing) < this.maxY)
                    {
                        y -= this.maxY;
                    }
                    holder.y = y;
                }
            }
        }

        public void Spin()
        {
            foreach (SymbolHolder holder in this.holders)
            {
                holder.Accelerate(3000f);
            }
        }

        public void Stop()
        {
            foreach (SymbolHolder holder in this.holders)
            {
                // num is how far the holder has moved past its last row line, folded into [0,
                // spacing) because C# % keeps the sign.
                float num = -holder.y % this.spacing;
                if (num < 0f)
                {
                    num += this.spacing;
                }
                // With spacing 200, y -250 truncates to row -200; num 50 is under half a row, so
                // destY is -400. With y 130, destY is 0.
                float destY = (this.spacing * ((int) ((holder.y / this.spacing) + ((holder.y > 0f) ? 1 : 0)))) - (this.spacing * ((num > (this.spacing / 2f)) ? 2 : 1));
                if ((-1f * this.spacing) == destY)
                {
                    if (holder.Sprite)
                    {
                        holder.Sprite.spriteName = string.Empty + Singleton<LaBaModel>.Instance.LaBaBetRep[this.curIndex];
                    }
                    else
                    {
                        holder.Label.text = string.Empty + Singleton<LaBaModel>.Instance.LaBaBetRep[this.curIndex];
                    }
                    Singleton<LaBaModel>.Instance.SetWinTfs(this.curIndex, holder.transform);
                }
                holder.Stop(destY);
            }
            // Only the reel at index reelsCount - 1 ends the round, after the 0.2 s settle;
            // StopDelegate must be set by then.
            if (this.curIndex == (Singleton<LaBaModel>.Instance.reelsCount - 1))
            {
                DelayedTask.Instance.AddDelayedTask(delegate {
                    Singleton<LaBaModel>.Instance.state = State.Idle;
                    Singleton<LaBaModel>.Instance.IsRounding = false;
                    Singleton<LaBaModel>.Instance.StopDelegate();
                }, 0.2f);
            }
        }

        internal float spacing
        {
            get
            {
                return Singleton<LaBaModel>.Instance.YSpacing;
            }
        }

        internal float maxY
        {
            get
            {
                return -this.spacing * this.holders.Count;
            }
        }
    }
}
