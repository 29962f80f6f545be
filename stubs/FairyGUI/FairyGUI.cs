// Stand-in for FairyGUI (UI library and renderer): plain-text packages, object trees, controllers, windows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace FairyGUI;

public class GObject
{
    public string name;
    /// <summary>
    /// These are plain fields here that nothing draws with, unlike FairyGUI, where setting position
    /// or size moves or resizes the object on screen.
    /// </summary>
    public Vector2 position, size;
    public bool visible = true;
    public GComponent asCom => this as GComponent;
    public GLoader asLoader => this as GLoader;
    public GProgressBar asProgress => this as GProgressBar;
    public GButton asButton => this as GButton;
}

public class GComponent : GObject
{
    public List<GObject> children = new List<GObject>();
    public List<Controller> controllers = new List<Controller>();
    public GObject GetChild(string name) => children.Find(c => c.name == name);
    public Controller GetController(string name) => controllers.Find(c => c.name == name);
}

public class GLoader : GObject { public NTexture texture; }
/// <summary>
/// A plain field here; in FairyGUI, setting value also redraws the bar.
/// </summary>
public class GProgressBar : GObject { public double value; }
public class GButton : GObject { }

public class NTexture
{
    public Texture nativeTexture;
    public NTexture(Texture texture) { nativeTexture = texture; }
}

public class Controller
{
    public string name, page;
    public string[] pages;
    // An unknown page is ignored: the old one stays selected.
    public string selectedPage { get => page; set { if (pages.Contains(value)) page = value; } }
}

public class Window
{
    public GComponent contentPane;
    public bool isShowing { get; private set; }
    bool inited;

    /// <summary>
    /// Here Show never puts the window on a root or stage, unlike FairyGUI, where Show passes the
    /// window to GRoot to display it.
    /// </summary>
    public void Show()
    {
        if (isShowing) return;
        if (!inited) { inited = true; OnInit(); }
        isShowing = true;
        OnShown();
    }

    public void Hide()
    {
        if (isShowing) { isShowing = false; OnHide(); }
    }

    protected virtual void OnInit() { }
    protected virtual void OnShown() { }
    protected virtual void OnHide() { }
}

// A package is a text file named after it: "component Name" starts a component, then its children as
// "kind name [x y width height]" (kind: component, loader, progress, button, graph, text) and its
// controllers as "controller name page1 page2 ..."; "#" starts a comment.
public class UIPackage
{
    static Dictionary<string, UIPackage> packages = new Dictionary<string, UIPackage>();
    Dictionary<string, List<string[]>> coms = new Dictionary<string, List<string[]>>();

    public static UIPackage AddPackage(string path)
    {
        var pkg = new UIPackage();
        List<string[]> cur = null;
        foreach (string line in File.ReadAllLines(path))
        {
            string[] t = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (t.Length == 0 || t[0].StartsWith("#")) continue;
            if (t[0] == "component" && t.Length == 2) pkg.coms[t[1]] = cur = new List<string[]>();
            else if (cur != null && t.Length > 1) cur.Add(t);
        }
        return packages[Path.GetFileNameWithoutExtension(path)] = pkg;
    }

    public static GObject CreateObject(string pkgName, string resName)
    {
        List<string[]> lines = null;
        if (!packages.TryGetValue(pkgName, out var pkg) || !pkg.coms.TryGetValue(resName, out lines)) return null;
        var com = new GComponent { name = resName };
        foreach (string[] t in lines)
        {
            if (t[0] == "controller") { com.controllers.Add(new Controller { name = t[1], pages = t.Skip(2).ToArray(), page = t.ElementAtOrDefault(2) }); continue; }
            GObject o = t[0] == "component" ? new GComponent() : t[0] == "loader" ? new GLoader()
                : t[0] == "progress" ? new GProgressBar() : t[0] == "button" ? new GButton() : new GObject();
            o.name = t[1];
            float[] n = t.Skip(2).Select(s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            if (n.Length >= 4) { o.position = new Vector2(n[0], n[1]); o.size = new Vector2(n[2], n[3]); }
            com.children.Add(o);
        }
        return com;
    }
}
