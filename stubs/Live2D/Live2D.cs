// Stand-in for Live2D (model renderer): the model records textures, matrix, parameter updates and draws.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace live2d;

public class Live2D
{
    public const int L2D_NO_ERROR = 0, L2D_ERROR_LOAD_MODEL = 1;
    internal static int error;
    public static int getError() => error;
}

// Moc data here is the text "width height"; anything else sets L2D_ERROR_LOAD_MODEL.
public class Live2DModelUnity
{
    float width, height;
    int renderMode;
    public Dictionary<int, Texture2D> textures = new Dictionary<int, Texture2D>();
    public Matrix4x4 matrix;
    public List<object> updatedBy = new List<object>();
    public int updates, draws;

    public static Live2DModelUnity loadModel(byte[] data)
    {
        var m = new Live2DModelUnity();
        string[] t = Encoding.UTF8.GetString(data).Split(' ');
        bool ok = t.Length == 2 && float.TryParse(t[0], out m.width) && float.TryParse(t[1], out m.height);
        Live2D.error = ok ? Live2D.L2D_NO_ERROR : Live2D.L2D_ERROR_LOAD_MODEL;
        return m;
    }
    public float getCanvasWidth() => width;
    /// <summary>
    /// Stores nothing here, unlike Live2D, which saves the current parameter values for a later
    /// loadParam.
    /// </summary>
    public void saveParam() { }
    public void setTexture(int no, Texture2D tex) => textures[no] = tex;
    public void setMatrix(Matrix4x4 m) => matrix = m;
    // 0 (default): drawn from OnRenderObject; 1: drawn in Update.
    public void setRenderMode(int mode) => renderMode = mode;
    public int getRenderMode() => renderMode;
    /// <summary>
    /// update and draw only count calls here; Live2D computes and renders the model.
    /// </summary>
    public void update() => updates++;
    public void draw() => draws++;
}

public class Loaded { public byte[] data; }

public class AMotion : Loaded
{
    public int fadeIn, fadeOut;
    public void setFadeIn(int ms) => fadeIn = ms;
    public void setFadeOut(int ms) => fadeOut = ms;
}

public class Live2DMotion : AMotion
{
    public static Live2DMotion loadMotion(byte[] data) => new Live2DMotion { data = data };
}
