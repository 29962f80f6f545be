// Stand-in for the Live2D framework: the motion manager records which motion runs at what priority.
using live2d;

namespace live2d.framework;

public class L2DMotionManager
{
    public AMotion currentMotion;
    public int currentPriority, reservePriority;
    public void setReservePriority(int p) => reservePriority = p;
    // Starting at the reserved priority uses the reservation up.
    public void startMotionPrio(AMotion motion, int priority)
    {
        if (priority == reservePriority) reservePriority = 0;
        currentMotion = motion;
        currentPriority = priority;
    }
    public void updateParam(Live2DModelUnity model) { if (currentMotion != null) model.updatedBy.Add(currentMotion); }
}

public class EyeBlinkMotion
{
    /// <summary>
    /// These ignore their arguments here, so blinking has no timing; in the Live2D framework they
    /// set the blink interval and the closing, closed and opening durations.
    /// </summary>
    public void setInterval(int ms) { }
    public void setEyeMotion(int closing, int closed, int opening) { }
    public void setParam(Live2DModelUnity model) => model.updatedBy.Add(this);
}

public class L2DExpressionMotion : AMotion
{
    public static L2DExpressionMotion loadJson(byte[] data) => new L2DExpressionMotion { data = data };
}

public class L2DPose : Loaded
{
    public static L2DPose load(byte[] data) => new L2DPose { data = data };
    public void updateParam(Live2DModelUnity model) => model.updatedBy.Add(this);
}

public class L2DPhysics : Loaded
{
    public static L2DPhysics load(byte[] data) => new L2DPhysics { data = data };
    public void updateParam(Live2DModelUnity model) => model.updatedBy.Add(this);
}
