/*
 * Moves a walking character, either straight along its facing or through a list of waypoints,
 * keeping its feet on ground found by downward probes. WalkToTarget chooses the starting waypoint
 * and turns on waypoint walking, and Update then steers, moves and adjusts height each frame until
 * the last point is passed. WalkToForward and RecoverWalkFinishAnimaition switch straight walking
 * on and off, and straight walking takes priority over waypoint walking while it is set. The
 * remaining methods play Animator states and random greeting or farewell sounds through
 * MasterAudio.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class DancePeople : MonoBehaviour
{
    public Transform[] walkPoints;

    /// <summary>
    /// Editor context-menu action that copies the GameObject's name into the serialized name field.
    /// </summary>
    [ContextMenu("FreshName")]
    public void FreshName()
    {
        name = gameObject.name;
    }

    public string name = string.Empty;

    /// <summary>
    /// 先寻路目标再前进
    /// </summary>
    public int nowPoint;

    /// <summary>
    /// 是否寻路到目标
    /// </summary>
    public bool walkToTarget;

    private void Start()
    {

        PlayStand();
    }

    /// <summary>
    /// 寻路到目标
    /// </summary>
    public void WalkToTarget(Transform[] points)
    {
        // Switches the animation to walking and picks the first waypoint from the side of the last
        // point the character is on. If the character is at positive local x of the last point, it
        // heads straight for the second-to-last point. Otherwise it snaps horizontally onto point
        // 0 and raycasts downward to stand on whatever is hit.
        walkPoints = points;

        walkToTarget = true;

        GetComponent<Animator>().CrossFade("IdleWalk", 0.1f);
        if (walkPoints[walkPoints.Length - 1].InverseTransformPoint(this.transform.position).x > 0)
        {
            nowPoint = walkPoints.Length - 2;
        }
        else
        {
            nowPoint = 0;
            transform.position = new Vector3(walkPoints[0].position.x, transform.position.y, walkPoints[0].position.z);
            RaycastHit hit;
            if (Physics.Raycast(transform.position, -transform.up, out hit))
            {
                transform.position = hit.point;
            }
        }

    }

    /// <summary>
    /// The height tolerance used below is walkUpSpeed * 0.05; with 0.5 that is 0.025 units.
    /// </summary>
    public float walkUpSpeed = .5f;
    public float detectAdvanceTime = .5f;
    public int groundDetectOffset = 1;

    public float walkForwardSpeed = 1;
    public float tranlateSpeed = 1;

    public Vector3 newTargetPosition;
    public Vector3 forwardTargetPoisiton;
    public Vector3 currentDistanceVector;

    public LayerMask groundLayer;

    public bool isOver;



    /// <summary>
    /// Each frame runs at most one mode. Straight walking returns early, so waypoint walking only
    /// runs while isWalkForward is false.
    /// </summary>
    void Update()
    {

        // 正方向行走
        if (isWalkForward)
        {
            // Moves forward at one unit per second and samples the ground there. If the sample is
            // more than the tolerance above or below, the character does not snap to it. Instead
            // it climbs or sinks from its current height at 4 * walkUpSpeed per second, which is 2
            // units/s with the default 0.5.
            var targetPos = transform.position + transform.forward * Time.deltaTime;
            targetPos = GetGroundPosition(targetPos);
            if (transform.position.y > targetPos.y + walkUpSpeed * 0.05f)
            {
                targetPos.y = transform.position.y;
                targetPos.y += (-4 * walkUpSpeed) * Time.deltaTime;
            }
            else if (transform.position.y < targetPos.y - walkUpSpeed * 0.05f)
            {
                targetPos.y = transform.position.y;
                targetPos.y += (4 * walkUpSpeed) * Time.deltaTime;
            }
            transform.position = targetPos;
            return;
        }


        // 定点行走
        if (walkToTarget)
        {
            // Setting forward toward the waypoint yields the target yaw, and the saved rotation is
            // then restored. The character therefore turns toward the point at no more than 300
            // degrees per second around Y only, without pitching toward points at other heights.
            var rot = transform.rotation;

            transform.forward = walkPoints[nowPoint].position - transform.position;

            var destinationRot = new Vector3(0, transform.eulerAngles.y, 0f);

            transform.rotation = rot;

            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(destinationRot), 300 * Time.deltaTime);

            // Moves along the local Z axis at tranlateSpeed units per second.
            transform.Translate(new Vector3(0, 0, tranlateSpeed) * Time.deltaTime);


            // 计算向前探测
            currentDistanceVector = transform.position - walkPoints[nowPoint].position;
            // 忽略Y轴
            currentDistanceVector.y = 0;

            // 如果离选路点距离大于指定的提前速度量 则向前方探测 
            if (currentDistanceVector.magnitude > walkForwardSpeed * detectAdvanceTime)
            {


                // 当前点行列高度
                newTargetPosition = GetGroundPosition(transform.position);

                // 提前寻路高度
                forwardTargetPoisiton = GetGroundPosition(transform.position + transform.forward * walkForwardSpeed * detectAdvanceTime);

                // Takes the higher of the ground here and the ground one look-ahead distance
                // ahead, so the character starts rising before a step rather than after it. With
                // walkForwardSpeed 1 and detectAdvanceTime 0.5 the probe is 0.5 units ahead, and
                // it is used only while more than 0.5 units from the waypoint.
                if (forwardTargetPoisiton.y > newTargetPosition.y)
                {
                    newTargetPosition.y = forwardTargetPoisiton.y;

                }
            }
            else
            {

                // Close to the waypoint, the height target becomes the ground under the waypoint
                // itself.
                newTargetPosition = GetGroundPosition(walkPoints[nowPoint].position);
            }





            // 如果y轴偏差一定数值则重新向上移动
            if (transform.position.y > newTargetPosition.y + walkUpSpeed * 0.05f)
            {
                // Height is corrected at 2 * walkUpSpeed per second in local space. Because the
                // rotation above keeps only yaw, local up is world up.
                transform.Translate(new Vector3(0, -2 * walkUpSpeed, 0) * Time.deltaTime);
            }
            else if (transform.position.y < newTargetPosition.y - walkUpSpeed * 0.05f)
            {
                transform.Translate(new Vector3(0, 2 * walkUpSpeed, 0) * Time.deltaTime);
            }


            // A waypoint counts as reached within 0.5 units horizontally, ignoring height.
            if (Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(walkPoints[nowPoint].position.x, walkPoints[nowPoint].position.z)) < 0.5f)
            {

                // With isGetOn the character switches to an uphill walk on the final leg and
                // deactivates itself once past the last point. Without it, the character settles
                // at the end instead.
                if (isGetOn)
                {
                    //走到最后一个路径点
                    nowPoint++;

                    //走到快结束
                    if (nowPoint == walkPoints.Length - 1)
                    {
                        GetComponent<Animator>().CrossFade("UphillWalk", 0.5f);
                    }

                    // nowPoint now equals Length. Clearing walkToTarget stops Update before it can
                    // index past the array.
                    if (nowPoint == walkPoints.Length)
                    {
                        walkToTarget = false;
                        gameObject.SetActive(false);
                    }
                }
                else
                {

                    //走到最后一个路径点
                    nowPoint++;

                    if (nowPoint == walkPoints.Length)
                    {
                        // 最后矫正模型与最终路径点的对接

                        transform.DOMove(newTargetPosition, 0.3f).SetUpdate(true);
                        // Both tweens use SetUpdate(true), so they run independently of
                        // Time.timeScale.
                        transform.DORotate(walkPoints[walkPoints.Length - 1].rotation.eulerAngles, 0.3f).SetUpdate(true);
                        PlayStand(0.1f);
                        isOver = true;

                        walkToTarget = false;

                    }
                }
            }




        }

    }

    /// <summary>
    /// Delegates to a Vector3 extension with this component's probe offset and ground layer mask.
    /// </summary>
    public Vector3 GetGroundPosition(Vector3 sourcePosition)
    {
        return sourcePosition.GetGroundPosition(groundDetectOffset, groundLayer);
    }

    public bool isGetOn = true;


    public string[] helloAudio;
    public string[] byeAudio;

    /// <summary>
    /// 打招呼
    /// </summary>
    public void HandUp()
    {
        GetComponent<Animator>().CrossFade("HandUp", 0.1f);

        // 打招呼发声 
       
        if (helloAudio != null && helloAudio.Length > 0)
        {
           // Random.Range with int bounds excludes the maximum, so any entry can be picked.
           string  temp = helloAudio[UnityEngine.Random.Range(0, helloAudio.Length)];
            DarkTonic.MasterAudio.MasterAudio.PlaySound(temp);
        }
    }

    public float walkTime;
    public void PlayByeAudio()
    {
        if (byeAudio != null && byeAudio.Length > 0)
        {
            string temp = byeAudio[UnityEngine.Random.Range(0, byeAudio.Length)];
            DarkTonic.MasterAudio.MasterAudio.PlaySound(temp);
        }
    }

    private bool isWalkForward;

    /// <summary>
    /// Restores the Animator to normal playback speed.
    /// </summary>
    private void SetSpeed()
    {

        GetComponent<Animator>().speed = 1f;
    }

    /// <summary>
    /// 往前走
    /// </summary>
    public void WalkToForward()
    {
        isWalkForward = true;
        PlayWalk();
    }



    /// <summary>
    /// 恢复行走结束
    /// </summary>
    public void RecoverWalkFinishAnimaition()
    {
        isWalkForward = false;
        PlayStand();
    }

    [ContextMenu("PlayWalk")]
    public void PlayWalk()
    {
        GetComponent<Animator>().CrossFade("IdleWalk", 0.1f);
    }

    /// <summary>
    /// Blends into the standing state over crossFadeTime seconds. The overload without arguments
    /// switches to it immediately with Play.
    /// </summary>
    private void PlayStand(float crossFadeTime)
    {

        GetComponent<Animator>().CrossFade("IdleStand", crossFadeTime);
    }


    [ContextMenu("PlayStand")]
    void PlayStand()
    {

        GetComponent<Animator>().Play("IdleStand");
    }

}
