/*
 * Holds the client state of a twelve-box round: hearts, gold won so far, per-box contents keyed 1
 * to MAX_BOX, the state string whose '|' entries count opened boxes, and allBox, the full contents
 * used for the reveal. ChenChuanNet writes replies into it and ChenChuanPanel reads it to draw
 * boxes and decide when the round ends. setPrizeId posts ChenChuanOpenBox for each opened box.
 * setAllBox only works once a reply has filled allBox.
 */
using UnityEngine;
using System.Collections.Generic;
using Msg;
using System;

public class ChenChuanModel : Singleton<ChenChuanModel>
{
    public const int MAX_HEART = 2;
    public const int MAX_BOX = 12;

    public int playCount = 0;

    public int heart = 0;
    public int gold = 0;
    public Dictionary<int, ChenChuanBox> dicChenChuan;
    /// <summary>
    /// Set only to true, when a new play count exceeds the previous one; ChenChuanButton reads it
    /// to choose the star effect over the count label.
    /// </summary>
    public Boolean isAddPlayCount = false;

    public List<SOLMEREN.Common.Cfg_Ticket> selectData;

    public String state = String.Empty;
    public String allBox = String.Empty;

    public ChenChuanModel()
    {
        // Keys equal each box's index, so the panel maps child i to key i + 1.
        dicChenChuan = new Dictionary<int, ChenChuanBox>();
        for (int i = 1; i <= MAX_BOX; i++)
        {
            ChenChuanBox box = new ChenChuanBox();
            box.index = i;
            box.type = ChenChuanBoxType.NULL;
            box.gold = 0;
            dicChenChuan.Add(i, box);
        }
    }

    public void setPlayCount(ShipwreckTreasure data)
    {
        if (data.Num > playCount)
        {
            isAddPlayCount = true;
        }

        playCount = data.Num;
    }

    public void setData(GetShipwreckTreasureRep data)
    {
        heart = data.HP;
    }

    public void setPrizeId(ReceiveShipwreckTreasureRep data)
    {
        if (dicChenChuan.ContainsKey(data.Position))
        {
            ChenChuanBox box = dicChenChuan[data.Position];
            box.type = (ChenChuanBoxType)Enum.ToObject(typeof(ChenChuanBoxType), data.Type);
            box.gold = (int)data.GoldNum;

            // Gold accumulates over opened boxes, e.g. 100 held plus a box of 50 gives 150.
            gold += box.gold;
            heart = data.HP;
            state = data.Recrive;
            allBox = data.Content;

            dicChenChuan[data.Position] = box;

            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.ChenChuanOpenBox, box);
        }
    }

    public void setAllBox()
    {
        // Expects at least MAX_BOX '|'-separated entries of the form type:gold, e.g. '3:50' gives
        // type 3 and gold 50; fewer entries throw IndexOutOfRangeException and non-numeric parts
        // throw FormatException.
        String[] arr = allBox.Split('|');
        for (int i = 1; i <= MAX_BOX; i++)
        {
            ChenChuanBox box = dicChenChuan[i];
            String[] goodsArr = arr[i - 1].Split(':');
            box.type = (ChenChuanBoxType)Enum.ToObject(typeof(ChenChuanBoxType), int.Parse(goodsArr[0]));
            box.gold = int.Parse(goodsArr[1]);
            dicChenChuan[i] = box;
        }
    }

    public int getOpenBoxCount()
    {
        return state.Split('|').Length;
    }

    public void clear()
    {
        gold = 0;
        heart = 2;
        for (int i = 1; i <= MAX_BOX; i++)
        {
            ChenChuanBox box = dicChenChuan[i];
            box.type = ChenChuanBoxType.NULL;
            box.gold = 0;
            state = String.Empty;
            dicChenChuan[i] = box;
        }
    }
}
