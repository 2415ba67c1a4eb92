/*
 * Event data that carries a width and height, packed at construction into one read-only
 * Xamarin.Forms Size.
 */
using System;
using Xamarin.Forms;
namespace SolbeLio.Xamarin.Forms.OrderingModule.EventArguments
{
    public class SizeChangedEventArgs : EventArgs
    {
        public Size Size { get; }
        public SizeChangedEventArgs(double width, double height) => Size = new(width, height);
    }
}
