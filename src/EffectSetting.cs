/*
 * Inspector data listing objects to hide at medium and low effect levels, plus a caching flag.
 */
using UnityEngine;

public class EffectSetting : MonoBehaviour
{
    [Header("中等效果需隐藏的对象")]
    public GameObject[] MiddleLevelHideObj;
    [Header("低等效果需隐藏的对象")]
    [Header("也会隐藏中等效果对象，所以可不必把中等特效对象再拖到这里面")]
    public GameObject[] LowLevelHideObj;

    [Header("是否能被缓存的对象")]
    public bool CanCache = true;
}
