/*
 * Holds the FairyGUI component that hosts a native ad and records the rectangles of its
 * "mediaView" and "clickBtn" children. Init stores the parent and reads both children. Reset
 * clears the parent and rectangles, and Show and Hide only toggle the parent's visibility.
 */
using FairyGUI;
using UnityEngine;

public class BaseNativeAdView
{
    public Rect mediaViewRect;
    public Rect clickBtnRect;
    public GComponent nativeParent;
    GObject mediaView;
    GObject clickBtn;
    public void Init(GComponent fguiNativeParent)
    {
        // Reading the name means a null argument throws; SetNativeParent only calls Init with a
        // non-null one.
        CommonTool.Log.err("fguiNativeParent:"+ fguiNativeParent.name);
        nativeParent = fguiNativeParent;
       ExcuteChildFgui();
    }

    public  void ExcuteChildFgui()
    {
        if (nativeParent != null)
        {
            CommonTool.Log.err("fguiNativeParent:" + nativeParent.name);
            mediaView = nativeParent.GetChild("mediaView");
            if (mediaView != null)
            {
                // The rectangle uses the child's position and size as FairyGUI reports them. A
                // missing child leaves the earlier rectangle unchanged.
                mediaViewRect = new Rect(mediaView.position.x, mediaView.position.y, mediaView.size.x, mediaView.size.y);
                CommonTool.Log.err( "mediaView:" + mediaView.name + " size:"+ mediaViewRect);
            }
            else
            {
                CommonTool.Log.err("can not find mediaView:");
            }

            clickBtn = nativeParent.GetChild("clickBtn");
            if (clickBtn != null)
            {
                clickBtnRect = new Rect(clickBtn.position.x, clickBtn.position.y, clickBtn.size.x, clickBtn.size.y);
                CommonTool.Log.err("clickBtn:" + clickBtn.name + " size:" + clickBtnRect);
            }
            else
            {
                CommonTool.Log.err("can not find clickBtn:");
            }
        }
    }
    /// <summary>
    /// Only the parent and rectangles are cleared. The cached child objects stay, and visibility is
    /// not changed.
    /// </summary>
    public  void Reset()
    {
        nativeParent = null;
        mediaViewRect = Rect.zero;
        clickBtnRect = Rect.zero;
    }
    public bool IsValid()
    {
        bool isValid = nativeParent != null;
        if (!isValid)
        {
            CommonTool.Log.err("is not exit :parent:" + nativeParent);
        }
        return isValid;
    }

    public void Show()
    {
        if (nativeParent!=null)
        {
            nativeParent.visible = true;
        }
    }
    public void Hide()
    { 
        if (nativeParent != null)
        {
            nativeParent.visible = false;
        }
    }
}
