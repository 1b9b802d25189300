namespace Tumbleweed.ViewModels
{
    /// <summary>
    /// The device whose items a tool box shows; ToolBoxViewModel.UpdateItems takes it.
    /// </summary>
    internal class DeviceViewModel
    {
    }
}
