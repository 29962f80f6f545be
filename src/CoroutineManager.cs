using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for classes that are not MonoBehaviours.
/// </summary>
public class CoroutineManager : MonoBehaviour
{
    public static CoroutineManager Singleton { get; private set; }

    void Awake()
    {
        Singleton = this;
    }

    public void AddCoroutine(IEnumerator routine)
    {
        StartCoroutine(routine);
    }
}
