namespace Tumbleweed.Helpers
{
    /// <summary>
    /// An item of a tool box; ToolBoxViewModel only lists these.
    /// </summary>
    internal class ToolBoxData
    {
    }
}
