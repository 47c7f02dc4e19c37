/*
 * Serializable settings for one camera view: offsets, damping, rotation and move speeds, wall
 * detection and shake switches. Copy makes a memberwise clone, so the Vector3, LayerMask, number
 * and bool fields are copied by value, and changing them on the copy leaves the original alone.
 */
using UnityEngine;

// One camera view of SmoothFollow.
[System.Serializable]
public class SmoothFollowData
{
    public string name;
    public CameraMotionType motionType;
    public Vector3 angleOffset;
    public Vector3 rotationVec3Damping;
    public float singleRotationDamping = 3;
    public float distance = 10;
    public Vector3 positionOffset;
    public float distanceDamping = 3;
    public bool usePositionDamping;
    public Vector3 positionDamping;
    public bool useJumpRoateEffect;
    public float jumpRotateValue;
    public float jumpMinAngle;
    public float jumpMaxAngle;
    public bool useLineRotate;
    public Vector3 rotateSpeed;
    public bool useLineMove;
    public Vector3 lineMoveSpeed;
    public bool isDetectWall;
    public LayerMask cullLayer;
    public bool useShake;

    public SmoothFollowData Copy()
    {
        return (SmoothFollowData)MemberwiseClone();
    }
}
