/*
 * Declares an empty MonoBehaviour with no fields or messages of its own.
 */
using UnityEngine;

namespace Base
{
    public class LuaSocketManager : MonoBehaviour
    {
    }
}
