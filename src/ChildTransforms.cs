/*
 * Looks up a Transform by string key in an inspector-filled list of key and Transform pairs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一般是用于粒子做动画的时候挂载的孩子节点（不直接创建节点）因为这样太浪费了
/// </summary>
public class ChildTransforms : MonoBehaviour
{

    [System.Serializable]
    public class TransformPiar
    {
        public string key;
        public Transform transform;
    }
    public List<TransformPiar> transforms = new List<TransformPiar>();

    public Transform GetTransform(string key)
    {
        // Linear scan returning the first exact key match; later duplicates are never reached and
        // an unknown key gives null.
        for(int i=0;i<transforms.Count;++i)
        {
            if(transforms[i].key==key)
            {
                return transforms[i].transform;
            }
        }
        return null;
    }
}
