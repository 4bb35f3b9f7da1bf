using DG.Tweening;
using UnityEngine;

public class JinDuTiao : MonoBehaviour
{
    public Transform Ar;

    // Use this for initialization
    private void Start()
    {
        // This loops forever, moving 180 units down over 1.5 s and restarting each time.
        Ar.DOMoveY(Ar.position.y - 180, 1.5f).SetLoops(-1);
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
