using System;
using UnityEngine;
using UnityEngine.AI;

// 导航寻路

public class PathAgent:MonoBehaviour
{
    public NavMeshAgent agent;
    private Action<GameObject,int> act;
    private int id;
    Vector3 target;
    public int waitFrameCount = 3;
    public float pathFindTimeOut = 1.5f;
    private float time = 0;
    private float baseSpeed = 0;
    void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
        baseSpeed = agent.speed;
    }

    /// <summary>
    /// Restarts navigation toward pos. The callback fires once, on arrival or timeout, and is then
    /// cleared. Speed is the Awake speed plus a random offset in ±speedScaleValue, e.g. 3.5 with
    /// 0.8 gives 2.7 to 4.3.
    /// </summary>
    public void SetTarget(Vector3 pos,int id = 0,Action<GameObject,int> cmpAct = null,float speedScaleValue = 0.8f,float pathFindTimeOut = 1.5f)
    {
        this.id = id;
        act = cmpAct;
        agent.enabled = true;
        agent.ResetPath();
        target = pos;
        agent.SetDestination(pos);
        waitFrameCount = 3;
        time = 0;
        agent.speed = baseSpeed + UnityEngine.Random.Range(-speedScaleValue,speedScaleValue);
        this.pathFindTimeOut = pathFindTimeOut;
    }

    void Update()
    {
        if(!agent.enabled)
        {
            return;
        }

        // No checks run until waitFrameCount frames have passed after SetTarget.
        if(waitFrameCount > 0)
        {
            waitFrameCount--;
            return;
        }

        time += Time.deltaTime;
        // The timeout ends the walk only while the path is still pending. Once a path exists, the
        // agent keeps going until it is within stoppingDistance of the path's end.
        if(time > pathFindTimeOut && agent.pathPending)
        {
            if(agent != null)
            {
                agent.enabled = false;
            }
            
            if(act != null)
            {
                act(gameObject,id);
                act = null;
            }
            return;
        }

        // Distance is measured along the path to its end, the nearest reachable point to the target.
        if(!agent.pathPending && agent.remainingDistance <= agent.stoppingDistance)
        {
            if(agent != null)
            {
                agent.enabled = false;
            }

            if(act != null)
            {
                act(gameObject,id);
                act = null;
            }
        }
    }
}
