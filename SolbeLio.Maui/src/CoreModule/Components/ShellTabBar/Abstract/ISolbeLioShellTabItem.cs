/*
 * Declares what a shell tab bar item exposes: binding context, normal and selected icons, title,
 * badge text and badge flag, all with change notification.
 */
using System.ComponentModel;

namespace SolbeLio.Maui.CoreModule.Components.ShellTabBar.Abstract
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface ISolbeLioShellTabItem : INotifyPropertyChanged
    {
        object BindingContext { get; set; }
        ImageSource Icon { get; set; }
        ImageSource SelectedIcon { get; set; }
        string Title { get; set; }
        string BadgeValue { get; set; }
        bool HasBadge { get; set; }
    }
}
