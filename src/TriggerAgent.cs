/*
 * Relays a collider's trigger enter, stay and exit events to callbacks set by Init. A callback
 * left null is ignored, and OnDestroy drops all three.
 */
using System;
using UnityEngine;

// 主要提供碰撞触发事件

public class TriggerAgent:MonoBehaviour
{
    private Action<Collider> onEnter;
    private Action<Collider> OnExit;
    private Action<Collider> OnStay;

    /// <summary>
    /// The parameter order is enter, stay, exit, not the field order. A later call replaces all
    /// three callbacks, clearing any that are not passed.
    /// </summary>
    public void Init(Action<Collider> enterACT = null,Action<Collider> stayACT = null,Action<Collider> exitACT = null)
    {
        onEnter = enterACT;
        OnExit = exitACT;
        OnStay = stayACT;
    }

    void OnTriggerEnter(Collider other)
    {
        if(onEnter != null)
        {
            onEnter(other);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(OnExit != null)
        {
            OnExit(other);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if(OnStay != null)
        {
            OnStay(other);
        }
    }

    void OnDestroy()
    {
        onEnter = null;
        OnExit = null; 
        OnStay = null;
    }
}
