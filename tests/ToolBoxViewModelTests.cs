/*
 * Checks through a minimal subclass that setting ToolBoxViewModel.IsExpanded to true twice raises
 * PropertyChanged only once. The subclass overrides Header and UpdateItems with empty bodies just
 * so the class can be built.
 */
using System.Collections.Generic;
using Tumbleweed.ViewModels;
using Xunit;

namespace Iris.Tests
{
    public class ToolBoxViewModelTests
    {
        private class ToolBox : ToolBoxViewModel
        {
            public override string Header => "";
            public override void UpdateItems(DeviceViewModel DeviceVM) { }
        }

        [Fact]
        public void IsExpanded_RaisesOnlyOnRealChange()
        {
            var box = new ToolBox();
            var raised = new List<string>();
            box.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            box.IsExpanded = true;
            box.IsExpanded = true;

            Assert.Equal(new[] { "IsExpanded" }, raised);
        }
    }
}
