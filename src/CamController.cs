/*
 * Smoothly moves the camera toward the center of all targets plus offset. It runs in LateUpdate,
 * so the targets have already moved this frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class CamController : MonoBehaviour
{
    public List<Transform> targets;
    public Vector3 offset;
    public float smoothTime = .5f;
    private Vector3 velocity;


    private void LateUpdate() {
        if(targets.Count == 0){
            return;
        }
        Vector3 centerPoint = GetCenterPoint() + offset;
        transform.position = Vector3.SmoothDamp(transform.position,centerPoint, ref velocity, smoothTime);
    }
    private Vector3 GetCenterPoint(){
        if(targets.Count == 1){
            return targets[0].position;
        }else
        {
            // Bounds starts as a zero-size box at the first target and grows to contain each
            // target; for targets at x=0 and x=10 the center is x=5.
            var bounds = new Bounds(targets[0].position, Vector3.zero);
            for(int i= 0; i < targets.Count; i++){
                bounds.Encapsulate(targets[i].position);
            }
            return bounds.center;

        }
    }
}
