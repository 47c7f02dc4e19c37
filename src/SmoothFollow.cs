/*
 * Drives a follow-camera rig: this object follows the target, and its child "AnchorPoint", which
 * holds the Camera, sits distance units behind it plus positionOffset. Camera setups are named
 * SmoothFollowData entries in cameraList. Switching stores an entry's Copy() in nowFollowData,
 * which UpdateCamera then reads and changes on each tick. UpdateCamera runs in the callback chosen
 * by updateType, while Update always measures targetSpeed, which feeds the jump tilt.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public enum SmoothFollowUpdateType { Update, LateUpdate, FixedUpdate };//更新模式 Update, LateUpdate, FixedUpdate
public class SmoothFollow : MonoBehaviour
{
    //摄像机事件注册
    public delegate void SmoothFollowEvent(Transform starget, SmoothFollowData nowsfdata);

    public SmoothFollowUpdateType updateType;//更新模式
    public List<SmoothFollowData> cameraList = new List<SmoothFollowData>();//摄像机信息类集合
    public Vector3 crossWallOffset = Vector3.zero;//穿墙优化后摄像机带来的偏差(不知道这样说有没有描述)
    public Transform target;//摄像机要跟随的目标对象
    private Vector3 wantAngle;//计算时摄像机要的角度
    private Vector3 wantPosition;//要实时改变的摄像机本身位置
    private float jumpangleOffset;//跳跃后摄像机垂直角度跟随的偏差
    public SmoothFollowData nowFollowData = null;//现在的摄像机信息
    private Transform AnchorPoint = null;//摄像机根基点对象

    private SmoothFollowData sfdsave = null;//保存历史摄像机信息
    private Transform nextTarget = null;//预先指定的切换目标
    private bool fixPosition = true;//是否跟随位置

    /// <summary>
    /// Holds the configured distance of the active setup; wall detection shortens
    /// nowFollowData.distance and falls back to this value once the line is clear.
    /// </summary>
    private float oldDistance = 0;//上一个的摄像距离

    private float rayKeepTime = 0;//穿墙检测保持时间

    /// <summary>
    /// Holds the target's position from the previous Update, not a speed; targetSpeed is the
    /// difference divided by deltaTime.
    /// </summary>
    private Vector3 oldSpeed = Vector3.zero;//计算速度时上一个的速度
    public Vector3 targetSpeed = Vector3.zero;//目标对象的运动速度
    public SmoothFollowEvent OnChangeTarget;//目标对象改变事件
    public SmoothFollowEvent OnChangeCamera;//摄像机参数改变事件

    bool isShaking = false;

    // Use this for initialization
    void Start()
    {
        // Applies the inspector-assigned setup through GetCameraValue, which replaces it with its
        // Copy() and snaps the rig into place.
        if (nowFollowData != null)
        {
            GetCameraValue(nowFollowData, false);
        }
    }

    //取得摄像头对象
    public SmoothFollowData ReturnCamera(string getCameraName)
    {
        // Searches the list by name; the first match wins, and null means no setup has that name,
        // which GetCameraValue logs.
        for(int i=0;i< cameraList.Count;i++)
        {
            if (cameraList[i].name == getCameraName)
            {
                return cameraList[i];
            }
        }
        return null;
    }

    //换个目标对象
    public void ChangeTargetAtNext(Transform newTarget)
    {
        // The new target takes effect only at the next GetCameraValue, that is, the next camera
        // switch.
        nextTarget = newTarget;
    }

    //换个目标对象
    public void ChangeTargetNow(Transform newTarget)
    {
        target = newTarget;
        if (OnChangeTarget != null)
        {
            OnChangeTarget(target, nowFollowData);
        }
    }

    //刷新摄像机信息
    public void FreashCameraData(string getCameraName, SmoothFollowData newData)
    {
        // Replaces every entry with that name, storing newData itself rather than a Copy(); the
        // active nowFollowData is left untouched.
        for (int i = 0; i < cameraList.Count; i++)
        {
            if (cameraList[i].name == getCameraName)
            {
                cameraList[i] = newData;
            }
        }
    }

    //按名切换摄像头
    public void ChangeCameraByNameWithFade(string getCameraName, float ftime = 0.5f, float keeptime = 0.0f)
    {
        // The setup is looked up now but applied by FadeChange2 after ftime seconds, snapped
        // rather than smoothed.
        sfdsave = ReturnCamera(getCameraName);
        FadeEffect.DoFade(ftime, gameObject, "FadeChange", keeptime);
        Invoke("FadeChange2", ftime);
    }

    public void OverrideCamera(SmoothFollowData cdata)
    {
        for (int i = 0; i < cameraList.Count; i++)
        {
            if (cameraList[i].name == cdata.name)
            {
                cameraList[i] = cdata.Copy();
                // If the overridden setup is the active one, it is re-applied in place without
                // snapping the rig or raising OnChangeCamera.
                if (nowFollowData.name == cameraList[i].name)
                {
                    // A copy, as in GetCameraValue, so per-frame changes stay off the list; wall
                    // detection restores its distance.
                    nowFollowData = cameraList[i].Copy();
                    oldDistance = nowFollowData.distance;
                }
                Debug.Log("Override:"+cdata.name);
                return;
            }
        }
  
    }

    void FadeChange()
    {
       
    }
    void FadeChange2()
    {
        GetCameraValue(sfdsave, false);
    }

    //按名切换摄像头
    public void ChangeCameraByName(string getCameraName, bool smooth = true)
    {
      
        SmoothFollowData sfd = ReturnCamera(getCameraName);
        GetCameraValue(sfd, smooth);
    }
    //按参数切换摄像头
    void GetCameraValue(SmoothFollowData data, bool smooth = true)
    {
        if (data != null)
        {
            nowFollowData = data.Copy();
            oldDistance = nowFollowData.distance;
            if (!smooth)
            {
                // Three snapped passes: the first may only find AnchorPoint, since UpdateCamera
                // moves the anchor only once it is known; the later passes place the rig and the
                // anchor exactly.
                UpdateCamera(true);
                UpdateCamera(true);
                UpdateCamera(true);
                // Seeding wantAngle and wantPosition from the snapped result makes the next
                // smoothed update start from the new pose.
                wantAngle = transform.eulerAngles;
                wantPosition = transform.FindChild("AnchorPoint").transform.localPosition;
            }
            // Applies a target queued by ChangeTargetAtNext; OnChangeTarget is not raised on this
            // path.
            if (nextTarget != null)
            {
                target = nextTarget;
                nextTarget = null;
            }
            Debug.Log("changeto" + nowFollowData.name);
            if (OnChangeCamera != null)
            {
                OnChangeCamera(target,nowFollowData);
            }
        }
        else
        {
            Debug.Log("没有这个名字的摄像头.");
        }
    }

    public void ShakeCamera(float duration, float strength = 1f, int vibrato = 10, float randmness = 90, bool snapping = false)
    {
        if (!isShaking&&nowFollowData.useShake)
        {
            // AnchorPoint is set only by UpdateCamera, so a shake needs at least one update first;
            // ShakeOver then returns the Camera to local zero.
            AnchorPoint.GetComponentInChildren<Camera>().transform.DOShakePosition(duration, strength, vibrato, randmness, snapping).OnComplete(ShakeOver);
            isShaking = true;
            Debug.Log("Shake");
        }
    }

    void ShakeOver()
    {
        AnchorPoint.GetComponentInChildren<Camera>().transform.localPosition = Vector3.zero;
        isShaking = false;
    }
    //摄像机变化
    public void UpdateCamera(bool ignoreTimedeltaTime = false)
    {
        if (!target)
            return;
        
        //目标对象考虑跟随模式
        if (nowFollowData.motionType == CameraMotionType.AxleLerpMode)
        {
            //X轴线性插值
            if (nowFollowData.rotationVec3Damping.x != 0)
            {
                // Each axis eases toward the target's angle plus angleOffset at its own damping. A
                // damping of 0 eases toward angleOffset alone at rate 3, which detaches that axis
                // from the target. For example, a damping of 2 at 50 fps closes 4% of the
                // remaining gap each frame.
                wantAngle.x = Mathf.LerpAngle(wantAngle.x, target.eulerAngles.x + nowFollowData.angleOffset.x, nowFollowData.rotationVec3Damping.x * Time.deltaTime);
            }
            else
            {
                wantAngle.x = Mathf.LerpAngle(wantAngle.x, nowFollowData.angleOffset.x, 3 * Time.deltaTime);
            }
           
            //Y轴线性插值
            if (nowFollowData.rotationVec3Damping.y != 0)
            {
                wantAngle.y = Mathf.LerpAngle(wantAngle.y, target.eulerAngles.y + nowFollowData.angleOffset.y, nowFollowData.rotationVec3Damping.y * Time.deltaTime);
            }
            else
            {
                wantAngle.y = Mathf.LerpAngle(wantAngle.y, nowFollowData.angleOffset.y, 3 * Time.deltaTime);
            }

            //Z轴线性插值
            if (nowFollowData.rotationVec3Damping.z != 0)
            {
                wantAngle.z = Mathf.LerpAngle(wantAngle.z, target.eulerAngles.z + nowFollowData.angleOffset.z, nowFollowData.rotationVec3Damping.z * Time.deltaTime);
            }
            else
            {
                wantAngle.z = Mathf.LerpAngle(wantAngle.z, nowFollowData.angleOffset.z, 3 * Time.deltaTime);
            }
        }

        //考虑跳跃时角度跟随倾向偏离
        if (nowFollowData.useJumpRoateEffect)
        {
            // The tilt is proportional to vertical speed, clamped to jumpMinAngle..jumpMaxAngle
            // and eased at rate 5. For example, jumpRotateValue 2 and a rise of 3 units/s aim for
            // 6 degrees. It is added to pitch only in the smoothed branch below.
            jumpangleOffset = Mathf.Lerp(jumpangleOffset, Mathf.Clamp(nowFollowData.jumpRotateValue * targetSpeed.y, nowFollowData.jumpMinAngle, nowFollowData.jumpMaxAngle), 5 * Time.deltaTime);
        }
        else
        {
            jumpangleOffset = Mathf.Lerp(jumpangleOffset, 0, 5 * Time.deltaTime);
        }
        //考虑围绕摄像中心运动跟随模式
        if (nowFollowData.motionType == CameraMotionType.AxleSingleLerpMode)
        {
            // All three axes follow together as one quaternion (the target rotation composed with
            // angleOffset) instead of easing separately.
            wantAngle = Quaternion.Lerp(Quaternion.Euler(wantAngle), Quaternion.Euler(target.eulerAngles) * Quaternion.Euler(nowFollowData.angleOffset), nowFollowData.singleRotationDamping * Time.deltaTime).eulerAngles;
        }

        //摄像偏差距离计算
        wantPosition = Vector3.Lerp(wantPosition, new Vector3(0, 0, -nowFollowData.distance) + nowFollowData.positionOffset, nowFollowData.distanceDamping * Time.deltaTime);
        // The anchor's local position is (0, 0, -distance) plus positionOffset; for example,
        // distance 6 and offset (0,2,0) give (0,2,-6). Snapped passes place it there directly,
        // smoothed ones use wantPosition.
        if (AnchorPoint)
        {
            if (ignoreTimedeltaTime)
            {
                AnchorPoint.localPosition = new Vector3(0, 0, -nowFollowData.distance) + nowFollowData.positionOffset;
            }
            else
            {
                AnchorPoint.localPosition = wantPosition;
            }
        }
        else
        {
            AnchorPoint = transform.FindChild("AnchorPoint").transform;
        }

        // Both drifts are skipped on snapped passes, so the three passes in GetCameraValue do not
        // advance them; they keep accumulating in nowFollowData while the setup stays active.
        if (nowFollowData.useLineRotate && !ignoreTimedeltaTime)
        {
            //摄像机角度偏差绽放
            nowFollowData.angleOffset.x += nowFollowData.rotateSpeed.x * Time.deltaTime;
            nowFollowData.angleOffset.y += nowFollowData.rotateSpeed.y * Time.deltaTime;
            nowFollowData.angleOffset.z += nowFollowData.rotateSpeed.z * Time.deltaTime;
        }

        //摄像机位置偏差匀速缩放
        if (nowFollowData.useLineMove && !ignoreTimedeltaTime)
        {
            nowFollowData.positionOffset.x += nowFollowData.lineMoveSpeed.x * Time.deltaTime;
            nowFollowData.positionOffset.y += nowFollowData.lineMoveSpeed.y * Time.deltaTime;
            nowFollowData.positionOffset.z += nowFollowData.lineMoveSpeed.z * Time.deltaTime;
        }

        //设置摄像机位置角度参数
        if (ignoreTimedeltaTime)
        {
            // Snapped passes match the target's exact rotation plus offset, ignoring jump tilt and
            // position damping.
            transform.rotation = Quaternion.Euler(target.eulerAngles + nowFollowData.angleOffset);
            transform.position = target.position;
        }
        else {
            transform.rotation = Quaternion.Euler(wantAngle+new Vector3(jumpangleOffset, 0, 0));
            FixPosition(target.position);
        }
           
        //摄像机自动保持视野可见穿墙检测变化
        if (nowFollowData.isDetectWall)
        {
            RaycastHit hit;
            // Geometry in cullLayer between pivot and anchor shrinks distance to the hit, which
            // pulls the anchor in on the next update. With a clear line, oldDistance returns.
            if (Physics.Linecast(transform.position, AnchorPoint.position, out hit, nowFollowData.cullLayer))
            {
                nowFollowData.distance = Vector3.Distance(transform.position, hit.point);
            }
            else
            {
                nowFollowData.distance = oldDistance;
            }
        }
    }

    //固定位置
    void FixPosition(Vector3 position)
    {
        // Damping works in the target's local frame: each axis of this object's offset from the
        // target decays toward 0 at its own rate, and a rate of 0 snaps that axis. For example,
        // local x 1.0 at rate 5 and deltaTime 0.02 becomes 0.9.
        if (nowFollowData.usePositionDamping)
        {
            Vector3 po = target.InverseTransformPoint(transform.position);
            if (nowFollowData.positionDamping.x == 0)
            {
                po.x = 0;
            }
            else
            {
                po.x = Mathf.Lerp(po.x, 0, nowFollowData.positionDamping.x * Time.deltaTime);
            }
            if (nowFollowData.positionDamping.y == 0)
            {
                po.y = 0;
            }
            else
            {
                po.y = Mathf.Lerp(po.y, 0, nowFollowData.positionDamping.y * Time.deltaTime);
            }
            if (nowFollowData.positionDamping.z == 0)
            {
                po.z = 0;
            }
            else
            {
                po.z = Mathf.Lerp(po.z, 0, nowFollowData.positionDamping.z * Time.deltaTime);
            }

            transform.position = target.TransformPoint(po);
        }
        else
        {
            transform.position = position;
        }
    }

    void LateUpdate()
    {
       
        // Only the callback that matches updateType runs UpdateCamera.
        if (updateType == SmoothFollowUpdateType.LateUpdate)
        {
            UpdateCamera(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
      
        if (updateType == SmoothFollowUpdateType.Update)
        {
            UpdateCamera(false);
        }
        // In Update mode, UpdateCamera runs before this measurement, so that mode's jump tilt uses
        // the previous frame's speed.
        if (!target)
        {
            return;
        }
        // A zero deltaTime, as when paused with timeScale 0, leaves targetSpeed at its last value
        // while oldSpeed still advances.
        if (Time.deltaTime != 0)
        {
            targetSpeed = (target.position - oldSpeed) / Time.deltaTime;
        }
        oldSpeed = target.position;
    }

    void FixedUpdate()
    {
        if (updateType == SmoothFollowUpdateType.FixedUpdate)
        {
            UpdateCamera(false);
        }
    }

}
