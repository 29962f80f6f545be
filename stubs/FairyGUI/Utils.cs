// Stand-in for FairyGUI.Utils (FairyGUI helpers): only the namespace is used.
namespace FairyGUI.Utils;

public static class ToolSet { }
