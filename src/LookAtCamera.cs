/*
 * During gizmo drawing, grabs the current camera once, then on later calls turns this object to
 * face it.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{

    private Transform targetCamera;

    void Update()
    {
    }

    void OnDrawGizmos()
    {
        if (targetCamera != null)
        {
            transform.LookAt(targetCamera.position);

        }
        else
        {
            
            targetCamera =  Camera.current.transform;
        }

    }
}
