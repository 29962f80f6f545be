using FairyGUI;

/// <summary>
/// A FairyGUI window that UIManager opens, closes and sends messages by name.
/// </summary>
public class BaseWindow : Window
{
    public string windowName;

    public BaseWindow(string name)
    {
        windowName = name;
    }

    public void Close()
    {
        Hide();
        OnClose();
    }

    protected virtual void OnClose()
    {
    }

    public virtual void HandleMessage(int msgId, object para)
    {
    }
}
