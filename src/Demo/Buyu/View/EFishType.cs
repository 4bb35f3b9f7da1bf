namespace Demo.Buyu.View
{
    /// <summary>
    /// The values are set explicitly, so reordering members keeps them, but renumbering changes
    /// what every stored or exchanged number means. Kinds come in bands of a hundred: 0 to 8 are
    /// small fish, with 100s, 200s, 300s, 400s, 500s and 600s above them.
    /// </summary>
    public enum FishType
    {
        Fish_XiaoZiYu=					0,//小紫鱼	0
        Fish_XiaoLvYu=					1,//小绿鱼	1
        Fish_XiaoHuangYu=					 2,//小黄鱼	2
        Fish_XiaoHongYu=					 3,//小红鱼	3
        Fish_XiaoChouYu=					4,//小丑鱼	4
        Fish_XiaoCaoYu=					5,//小草鱼
        Fish_HuDieYu=					    6,//蝴蝶鱼	6
        Fish_JinYu=					        7,//金鱼	7
        Fish_HeTun=					        8,//河豚鱼	8
        Fish_DengLongYu=					100,//灯笼鱼	100
        Fish_HaiGui=							101,//海龟	101
        Fish_HaiTun=					    102,//海豚	102
        Fish_JianYu=							103,//剑鱼	103
        Fish_BianFuYu=					104,//蝙蝠鱼	104
        Fish_ChuiTouSha=					105,//锤头鲨	105
        Fish_ShaYu=							106,//鲨鱼	106
        Fish_Hou=							    107,//猴	107
        Fish_WuZei=							108,//乌贼（海贼）	108
        Fish_PangXie=						109,//螃蟹	109
        Fish_BianFuYuJin=				    200,//蝙蝠鱼金	200
        Fish_ChuiTouShaJin=				    201,//锤头鲨金	201
        Fish_ShaYuHuang=					202,//鲨鱼王	202
        Fish_ShuiMuJin=				        203,//水母金	203
        Fish_HeTunJin=						204,//河豚金	204
        Fish_MeiRenYu=				     	205,//美人鱼	205
        Fish_HaiMa=				     		206,//海马	206
        Fish_JinGui=				        207,//金龟	207
        Fish_BaoXiang=				        208,//宝箱	208
        Fish_JinChan=				        209,//金蝉	209
        Fish_ZiJinHuLu=				        210,//紫金葫芦	210
        Fish_DengLongYuJin=					211,//灯笼鱼金	211
        Fish_JianYuJin=				        212,//剑鱼金	212
        Fish_QianTing=				        213,//蛤蟆、蛙（潜艇）	213
        Fish_JuBaoPen=				        214,//聚宝盆	214
        Fish_ShenXianYu=				    215,//神仙鱼	215
        Fish_DianMan=				        300,//电鳗	300
        /// <summary>
        /// The _Teshu kinds are the first four small fish plus 301, so XiaoZiYu 0 becomes 301 and
        /// XiaoHongYu 3 becomes 304.
        /// </summary>
        Fish_XiaoZiYu_Teshu=				301,//小紫鱼_Teshu	301
        Fish_XiaoLvYu_Teshu=				302,//小绿鱼_Teshu	302
        Fish_XiaoHuangYu_Teshu=				303,//小黄鱼_Teshu	303
        Fish_XiaoHongYu_Teshu=				304,//小红鱼_Teshu	304
        Fish_ZhangYu=				        401,//章鱼	401
        Fish_CaiShen=				        402,//财神	402
        Fish_ShiRenYu=				        403,//食人鱼	403
        Fish_BingLong=				        404,//冰龙	404
        Fish_AnYeZhuZai=				    405,//暗夜猪仔	405
        Fish_HanBingYanLong=				406,//寒冰岩龙	406
        Fish_LongXia=				        410,//龙虾	410
        Fish_JixieBoss=					    450,//机械鱼	450
        Fish_xiaojixie=                         451,//小机械
        Fish_jinxiaojixie=                  452,//金色小机械
        /// <summary>
        /// The four JiangQuan kinds at 501 to 504 sit right after BeiKe at 500.
        /// </summary>
        Fish_BeiKe=							500,//贝壳	500
        Fish_JiangQuan1=					501,//蒋泉（贝壳上）	501
        Fish_JiangQuan2=					502,//蒋泉（贝壳上）	502
        Fish_JiangQuan3=					503,//蒋泉（贝壳上）	503
        Fish_JiangQuan4=					504,//蒋泉（贝壳上）	504
        /// <summary>
        /// Each _Zhao kind is its 200-band counterpart plus 400, so BianFuYuJin 200 becomes 600 and
        /// ShenXianYu 215 becomes 615. The 200-band entries 207, 208, 213 and 214 have no _Zhao
        /// partner, which leaves gaps at 607, 608, 613 and 614.
        /// </summary>
        Fish_BianFuYuJin_Zhao=				600,//蝙蝠鱼金_招福(本鱼是合本机特有)	600
        Fish_ChuiTouShaJin_Zhao=			601,//锤头鲨金_招福	601
        Fish_ShaYuHuang_Zhao=				602,//鲨鱼王_招福	602
        Fish_ShuiMuJin_Zhao=				603,//水母金_招福	603
        Fish_HeTunJin_Zhao=					604,//河豚金_招福	604
        Fish_MeiRenYu_Zhao=					605,//美人鱼_招福	605
        Fish_HaiMa_Zhao=					    606,//海马_招福	606
        Fish_JinChan_Zhao=					    609,//金蝉_招福	609
        Fish_ZiJinHuLu_Zhao=				610,//紫金葫芦_招福	610
        Fish_DengLongYuJin_Zhao=				611,//灯笼鱼金_招福	611
        Fish_JianYuJin_Zhao=				612,//剑鱼金_招福	612
        Fish_ShenXianYu_Zhao=				615,//神仙鱼_招福	615
        Fish_RenYuWangHouBoss=				800,//人鱼王猴	800
    }

    /// <summary>
    /// These item ids are explicit and not contiguous. KuangBao and KuangBao2 are consecutive at
    /// 103 and 104.
    /// </summary>
    public enum SkillItemId
    {
        SuoDing=					96,
        KuangBao=					103,
        KuangBao2=					104,
    }
}
