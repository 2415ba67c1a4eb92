/*
 * Turns MAUI control events into Rx observables through Observable.FromEventPattern. Each
 * subscription adds its own handler to the event, and disposing that subscription removes it
 * again, so no handler stays attached after the subscriber is done. Some methods reduce each event
 * to its arguments or to a computed value. Others keep the full EventPattern so the sender stays
 * available.
 */
using System.Reactive;
using System.Reactive.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace NORRATEC.Mvvm.Maui.Extensions;

    public static class EventToObservableExtensions
    {
        public static IObservable<TappedEventArgs> GetTappedObservable(this TapGestureRecognizer tapGestureRecognizer)
            => Observable
                .FromEventPattern<EventHandler<TappedEventArgs>, TappedEventArgs>(
                    ev => tapGestureRecognizer.Tapped += ev,
                    ev => tapGestureRecognizer.Tapped -= ev)
                .Select(args => args.EventArgs);

        /// <summary>
        /// The cast happens inside Select, so a Parameter of another type, or a null Parameter when
        /// TParameter is a value type, ends the sequence with OnError.
        /// </summary>
        public static IObservable<TParameter> GetTappedObservable<TParameter>(this TapGestureRecognizer tapGestureRecognizer)
            => tapGestureRecognizer.GetTappedObservable()
                .Select(tappedEventArgs => (TParameter)tappedEventArgs.Parameter);

        /// <summary>
        /// The size is read from the element when the event fires, because SizeChanged carries
        /// plain EventArgs. Each event therefore reports the current Width and Height.
        /// </summary>
        public static IObservable<Size> GetSizeChangedObservable(this VisualElement visualElement)
            => Observable
                .FromEventPattern(
                    ev => visualElement.SizeChanged += ev,
                    ev => visualElement.SizeChanged -= ev)
                .Select(_ => new Size(visualElement.Width, visualElement.Height));

        /// <summary>
        /// Keeps the whole EventPattern, so subscribers get both the parent (sender) and the added
        /// child (EventArgs.Element).
        /// </summary>
        public static IObservable<EventPattern<ElementEventArgs>> GetChildAddedObservable(this Element element)
            => Observable
                .FromEventPattern<EventHandler<ElementEventArgs>, ElementEventArgs>(
                    ev => element.ChildAdded += ev,
                    ev => element.ChildAdded -= ev);
        
        public static IObservable<EventPattern<ElementEventArgs>> GetChildRemovedObservable(this Element element)
            => Observable
                .FromEventPattern<EventHandler<ElementEventArgs>, ElementEventArgs>(
                    ev => element.ChildRemoved += ev,
                    ev => element.ChildRemoved -= ev);
        
        public static IObservable<FocusEventArgs> GetFocusedObservable(this View view)
            => Observable
                .FromEventPattern<EventHandler<FocusEventArgs>, FocusEventArgs>(
                    ev => view.Focused += ev,
                    ev => view.Focused -= ev)
                .Select(args => args.EventArgs);
    }
