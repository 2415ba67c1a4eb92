/*
 * INotifyPropertyChanged lets a tracker see StatusBarContentColorStyle changes.
 */
using System.ComponentModel;
using NORRATEC.Mvvm.Interfaces.Enums;

namespace NORRATEC.Mvvm.Interfaces
{
    public interface IStatusBarStylePage : INotifyPropertyChanged
    {
        ColorStyle StatusBarContentColorStyle { get; set; }
    }
}
