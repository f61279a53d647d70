/*
 * Eases the camera toward the target's x, with y pinned to 0, z at -10 and x clamped to the range
 * -8 to 8.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
    public Transform Target;
    public float FollowSpeed =2f;

    // Update is called once per frame
    void Update()
    {
        Vector3 _target = Target.position;
        _target.z = -10;
        _target.y = 0;
        if(_target.x >= 8)
        {
            _target.x = 8;
        }
        if(_target.x <= -8)
        {
            _target.x = -8;
        }
        // The lerp factor is FollowSpeed times deltaTime: at 60 fps, 2 × 0.0167 ≈ 0.033, so about
        // 3% of the gap closes per frame.
        transform.position = Vector3.Lerp(transform.position, _target, FollowSpeed * Time.deltaTime);
    }
}
