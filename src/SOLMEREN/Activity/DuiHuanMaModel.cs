/*
 * Activity model whose SetData only stores the detail config string and parses nothing; GetOne
 * casts the shared map entry for an id to this type.
 */
using UnityEngine;
using LitJson;
using SOLMEREN.Lib;
using SOLMEREN.Common;


namespace SOLMEREN.Activity
{
    public class DuiHuanMaModel : ActivityBaseModel
    {
        private const ActivitiesType type = ActivitiesType.duiHuanMa;



        public DuiHuanMaModel() { }

        public static DuiHuanMaModel GetOne(int id)
        {
            return (DuiHuanMaModel)ActivityBaseModel.Instance.activityModelMap[id];
        }
        //解析配置
        public override void SetData()
        {
            detailConfig = GetDetailConfig();
        }
    }
}
