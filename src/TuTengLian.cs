using SOLMEREN;
using SOLMEREN.GameBuyu;
using SOLMEREN.NewPaTa;
using UnityEngine;

/// <summary>
/// The lightning chain from a totem fish (type 1202) to the player it binds, built from the
/// ShanDianLian prefab; the caller keeps the returned object (PlayerStatus.ShanDianLian) and
/// destroys it when the totem dies.
/// </summary>
public static class TuTengLian
{
    public static GameObject ShowMulti(Vector3 startPoint, Vector3 endPoint)
    {
        NewPaTa_SoundList.PlayShanDianLian();
        GameObject instance = Object.Instantiate(ResManager.Load(ResPrefabEnum.Buyu_FX_ShanDianLian)) as GameObject;
        instance.transform.parent = GameObject.Find("UI Root/Resolution/3DGameObject/Water").transform;
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;
        foreach (ShanDianLian lian in new[] { instance.GetComponent<ShanDianLian>(), instance.transform.Find("Buyu_FX_ShanDianLian_xi").GetComponent<ShanDianLian>() })
        {
            lian.StartPoint = startPoint;
            lian.EndPoint = endPoint;
            lian.Start1();
        }
        return instance;
    }
}
