/*
 * Extension methods that start a legacy Animation clip or an Animator state, then set its speed,
 * wrap mode and start point. They work on the component itself or through a GameObject that
 * carries it, and the GameObject overloads fetch the component and forward to the component
 * versions.
 */
using UnityEngine;

public static class AnimationExtension
{
    public static void PlayWithSpeed(this Animation ani, string name, bool isCrossFade = false, float crossFadeTime = 0.1f, float speed = 1.0f, WrapMode wrapMode = WrapMode.Once, float normalizedTime = 0.0f)
    {
        if (ani == null)
            return;

        if (isCrossFade)
        {
            ani.CrossFade(name, crossFadeTime);
        }
        else
        {
            ani.Play(name, PlayMode.StopAll);
        }
        // These are set after Play or CrossFade so they apply to the state just started; Play with
        // StopAll halts every other clip first.
        ani[name].speed = speed;
        ani[name].wrapMode = wrapMode;
        ani[name].normalizedTime = normalizedTime;
    }

    public static void PlayAnimationWithSpeed(this GameObject gobj, string name, bool isCrossFade = false, float crossFadeTime = 0.1f, float speed = 1.0f, WrapMode wrapMode = WrapMode.Once, float normalizedTime = 0.0f)
    {
        Animation ani = gobj.GetComponent<Animation>();
        if (ani != null)
            PlayWithSpeed(ani, name, isCrossFade, crossFadeTime, speed, wrapMode, normalizedTime);
    }

    /// <summary>
    /// 设置当前正在播放的动画的播放速度
    /// </summary>
    public static void SetCurAniSpeed(this Animation ani, float speed)
    {
        // Stops at the first state found playing, so when several clips blend only one gets the
        // new speed.
        foreach (AnimationState animSt in ani)
        {
            if (ani.IsPlaying(animSt.name))
            {
                animSt.speed = speed;
                break;
            }
        }
    }

    public static void PlayAniamtor(this Animator ani, string name, int layer = -1, float speed = 1.0f, float normalizedTime = 0)
    {
        ani.Play(name, layer, normalizedTime);
        // Animator.speed scales the whole Animator across every layer, not only the state started
        // above.
        ani.speed = speed;
    }

    public static void PlayAniamtor(this GameObject gobj, string name, int layer = -1, float speed = 1.0f, float normalizedTime = 0)
    {
        gobj.GetComponent<Animator>().PlayAniamtor(name, layer, speed, normalizedTime);
    }
}
