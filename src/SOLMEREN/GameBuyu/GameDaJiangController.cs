/*
 * Singleton whose methods only forward to BuyuDaJiangSaiScene.Instance: returning its XuanShang
 * object, showing its Result object, or calling its HideZuanShiJinDu.
 */
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class GameDaJiangController:Singleton<GameDaJiangController>
    {

        public GameObject GetXuanShang_DaJiang()
        {
            return BuyuDaJiangSaiScene.Instance.XuanShang;
        }


        public void ShowDaJiangSaiEnd()
        {
            BuyuDaJiangSaiScene.Instance.Result.SetActive(true);
        }


        public void HideZuanShiJinDu()
        {
            BuyuDaJiangSaiScene.Instance.HideZuanShiJinDu();
        }




    }
}
