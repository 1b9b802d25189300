/*
 * Abstract base for a tool box view model: subclasses give a header and refill ToolBoxItems from a
 * DeviceViewModel, while IsExpanded raises change notifications.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Tumbleweed.Helpers;

namespace Tumbleweed.ViewModels
{
    internal abstract class ToolBoxViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Get-only, so subclasses change its contents rather than replacing the collection.
        /// </summary>
        public ObservableCollection<ToolBoxData> ToolBoxItems { get; } = new ObservableCollection<ToolBoxData>();

        private bool isExpanded;

        public bool IsExpanded
        {
            get => isExpanded;
            set
            {
                // Raising the event only on an actual change avoids redundant notifications.
                if (isExpanded != value)
                {
                    isExpanded = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName passes the calling property's name, for example "IsExpanded" from its
        /// setter.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string name = null) =>
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        public abstract string Header { get; }

        public abstract void UpdateItems(DeviceViewModel DeviceVM);
    }
}
