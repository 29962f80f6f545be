/*
 * Shows one of four bodies according to the direction the object moved since the last frame in
 * which it moved. Each LateUpdate compares the world-space displacement with leftDir, rightDir,
 * frontDir and backDir in that order. The first direction within 45 degrees activates its body and
 * deactivates the other three, skipping unassigned ones, and a displacement matching none leaves
 * every body as it is.
 */
using UnityEngine;

/// <summary>
/// 自动区别身体（用于动画混合的时候）
/// </summary>
public class ChangeBodyByMoveDir : MonoBehaviour
{
    public Vector3 leftDir;
    public GameObject leftBody;
    public Vector3 rightDir;
    public GameObject rightBody;
    public Vector3 frontDir;
    public GameObject frontBody;
    public Vector3 backDir;
    public GameObject backBody;

    /// <summary>
    /// Position after the last LateUpdate that saw movement; Start seeds it so the first move is
    /// measured from the starting point.
    /// </summary>
    private Vector3 oldPositon;

    void Start()
    {
        oldPositon = transform.position;
    }

    void LateUpdate()
    {
        Vector3 dir = transform.position - oldPositon;
        // A frame without movement has no direction, so every body keeps its current state.
        if (dir == Vector3.zero)
        {
            return;
        }
        // The cones are tested in a fixed order, so where two overlap, such as leftDir and
        // frontDir less than 90 degrees apart, the earlier one wins.
        if (Vector3.Angle(dir, leftDir) <= 45)
        {
            if (leftBody != null)
            {
                leftBody.SetActive(true);
            }
            if (rightBody != null)
            {
                rightBody.SetActive(false);
            }
            if (frontBody != null)
            {
                frontBody.SetActive(false);
            }
            if (backBody != null)
            {
                backBody.SetActive(false);
            }
        }
        else if (Vector3.Angle(dir, rightDir) <= 45)
        {
            if (leftBody != null)
            {
                leftBody.SetActive(false);
            }
            if (rightBody != null)
            {
                rightBody.SetActive(true);
            }
            if (frontBody != null)
            {
                frontBody.SetActive(false);
            }
            if (backBody != null)
            {
                backBody.SetActive(false);
            }
        }
        else if (Vector3.Angle(dir, frontDir) <= 45)
        {
            if (leftBody != null)
            {
                leftBody.SetActive(false);
            }
            if (rightBody != null)
            {
                rightBody.SetActive(false);
            }
            if (frontBody != null)
            {
                frontBody.SetActive(true);
            }
            if (backBody != null)
            {
                backBody.SetActive(false);
            }
        }
        else if (Vector3.Angle(dir, backDir) <= 45)
        {
            if (leftBody != null)
            {
                leftBody.SetActive(false);
            }
            if (rightBody != null)
            {
                rightBody.SetActive(false);
            }
            if (frontBody != null)
            {
                frontBody.SetActive(false);
            }
            if (backBody != null)
            {
                backBody.SetActive(true);
            }
        }

        // Updated after every move, including one that matched no direction.
        oldPositon = transform.position;
    }
}
