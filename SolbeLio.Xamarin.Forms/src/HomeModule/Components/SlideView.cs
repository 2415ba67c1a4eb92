/*
 * Shows a horizontal carousel: one view per ItemSource item, built from ItemTemplate and laid side
 * by side in a stack over a background image, all inside a grid that is moved by TranslationX
 * rather than scrolled. Pages change in two ways. A single-finger pan drags the grid, then settles
 * it on the nearest page or moves one more page on a quick swipe. Setting RequestedItemIndex runs
 * a slide-and-fade animation. CurrentItemIndex and SelectedItem report the shown page outward, and
 * _lastPageOffset is the resting offset that both paths share and drags start from.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;

using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Interfaces.Xamarin;
using NORRATEC.Mvvm.Xamarin.Behaviors;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Extensions;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.HomeModule.Components
{
    public class SlideView : ContentView
    {
        #region Properties

        /// <summary>
        /// Written only by this class; the binding mode pushes it out to the bound source, starting
        /// at 0.
        /// </summary>
        public static readonly BindableProperty CurrentItemIndexProperty = BindablePropertyExtensions.CreateBindableProperty((SlideView view) => view.CurrentItemIndex, 0, BindingMode.OneWayToSource);

        /// <summary>
        /// Default -1 means no request; OnIndexPropertyChanged ignores negative values and any
        /// change that arrives during a pan, and otherwise passes the incoming index to
        /// ChangeSlide.
        /// </summary>
        public static readonly BindableProperty RequestedItemIndexProperty = BindablePropertyExtensions.CreateBindableProperty((SlideView view) => view.RequestedItemIndex,
            -1, BindingMode.OneWay,
            propertyChanged: (tuple) => tuple.Item1.OnIndexPropertyChanged(tuple.Item3));

        /// <summary>
        /// Changing either ItemSource or ItemTemplate rebuilds every page through UpdateContent.
        /// </summary>
        public static readonly BindableProperty ItemSourceProperty = BindablePropertyExtensions.CreateBindableProperty((SlideView view) => view.ItemSource, null, BindingMode.OneWay,
            propertyChanged: (tuple) => tuple.Item1.UpdateContent());

        public static readonly BindableProperty ItemTemplateProperty = BindablePropertyExtensions.CreateBindableProperty((SlideView view) => view.ItemTemplate, null, BindingMode.OneWay,
            propertyChanged: (tuple) => tuple.Item1.UpdateContent());

        public static readonly BindableProperty BackgroundImageSourceProperty = BindablePropertyExtensions.CreateBindableProperty((SlideView view) => view.BackgroundImageSource, null, BindingMode.OneWay,
            propertyChanged: (tuple) => tuple.Item1._backgroundImage.Source = tuple.Item3);

        public static readonly BindableProperty SelectedItemProperty = BindablePropertyExtensions.CreateBindableProperty((SlideView view) => view.SelectedItem, null, BindingMode.OneWayToSource);

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }
        public IEnumerable<object> ItemSource
        {
            get => (IEnumerable<object>)GetValue(ItemSourceProperty);
            set => SetValue(ItemSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public int CurrentItemIndex
        {
            get => (int)GetValue(CurrentItemIndexProperty);
            // Setting the index also publishes the matching item as SelectedItem; an index outside
            // the source, or a null source, gives null.
            set
            {
                SetValue(CurrentItemIndexProperty, value);
                SelectedItem = ItemSource?.ElementAtOrDefault(value);
            }
        }

        public int RequestedItemIndex
        {
            get => (int)GetValue(RequestedItemIndexProperty);
            set => SetValue(RequestedItemIndexProperty, value);
        }

        public ImageSource BackgroundImageSource
        {
            get => (ImageSource)GetValue(BackgroundImageSourceProperty);
            set => SetValue(BackgroundImageSourceProperty, value);
        }
        #endregion

        /// <summary>
        /// Opacity the pages reach halfway through a programmatic slide before fading back to 1.
        /// </summary>
        private const double MinimumOpacity = 0.2;
        /// <summary>
        /// True from the first pan event until Completed or Canceled; while true,
        /// RequestedItemIndex changes are ignored.
        /// </summary>
        private bool _isPanning;

        /// <summary>
        /// Restarted on Started and read on release to tell whether the gesture was quick.
        /// </summary>
        private readonly Stopwatch _swipeStopWatch;
        /// <summary>
        /// Last TotalX seen in a Running event; the release branch uses it for both direction and
        /// distance.
        /// </summary>
        private double _recentRunningTotalX;
        private readonly PanGestureRecognizer _gestureRecognizer;
        private readonly CompositeDisposable _disposable;
        private Grid _contentGrid;
        /// <summary>
        /// Positive offset of the page the grid rests on, Width * index; drags add TotalX to its
        /// negation.
        /// </summary>
        private double _lastPageOffset;

        private Image _backgroundImage;

        private StackLayout _pagesStack;

        public SlideView()
        {
            InitializeContent();

            _disposable = new CompositeDisposable();

            _gestureRecognizer = new PanGestureRecognizer()
            {
                TouchPoints = 1
            };

            GestureRecognizers.Add(_gestureRecognizer);

            _swipeStopWatch = new Stopwatch();

            // The pan subscription made by SubscribeToObservables is kept in _disposable, and both
            // are handed to DisposeOnUnloadBehavior.
            Behaviors.Add(new DisposeOnUnloadBehavior(
                _disposable,
                SubscribeToObservables
            ));
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Variacion de la propiedad WidthRequest para ajustarse a las dimensiones del componente

            if (width > 0d)
            {
                // Seteamos al nuevo anho el ancho de los hijos que conforman el carousel
                foreach (View page in _pagesStack.Children)
                {
                    // Each page must be exactly one view wide so that page i starts at Width * i,
                    // which ChangeSlide and the pan rounding rely on.
                    page.WidthRequest = width;
                }
            }
        }

        private void InitializeContent()
        {
            // Disabled and input-transparent, the ScrollView neither scrolls nor takes touches; it
            // only hosts content wider than the view, and movement comes from
            // _contentGrid.TranslationX.
            var scrollView = new ScrollView
            {
                IsEnabled = false,
                Orientation = ScrollOrientation.Horizontal,
                InputTransparent = true
            };

#pragma warning disable CS0618 // Type or member is obsolete
            _pagesStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Start
            };
#pragma warning restore CS0618 // Type or member is obsolete

            _contentGrid = new Grid();

            _backgroundImage = new Image
            {
                Aspect = Aspect.AspectFill
            };

            // Image and pages share the grid's single cell, so the background moves together with
            // the pages.
            _contentGrid.Children.Add(_backgroundImage);
            _contentGrid.Children.Add(_pagesStack);

            scrollView.Content = _contentGrid;

            Content = scrollView;

            if (Device.RuntimePlatform == "iOS")
            {
                // On iOS the background image is drawn higher by the top safe-area inset.
                var safeArea = NORRATEC.Extensions.Fundamentals.ServiceProvider.ResolveService<IDeviceSpecificServiceXamarin>().GetSafeAreaInsets();

                _backgroundImage.TranslationY = -safeArea.Top;
            }
        }

        private void UpdateContent()
        {
            // Both template and source are needed; whichever is set first returns here and the
            // second change builds the pages.
            if (ItemTemplate is null || ItemSource is null)
                return;

            _pagesStack.Children.Clear();
            foreach (var item in ItemSource)
            {
                var child = (View)ItemTemplate.CreateContent();
                child.BindingContext = item;
                // Before the first layout Width is not yet a real size; OnSizeAllocated rewrites
                // the widths once a positive width arrives.
                child.WidthRequest = Width;
                _pagesStack.Children.Add(child);
            }
        }

        private void SubscribeToObservables()
        {
            // Como este componente puede estar siendo llamado desde un DataTemplate, los binding no se disponen
            //  de forma automatica. Por este motivo forzamos el Dispose de las locuciones

            Observable.FromEventPattern<PanUpdatedEventArgs>(
                    ev => _gestureRecognizer.PanUpdated += ev,
                    ev => _gestureRecognizer.PanUpdated -= ev
                )
                .Subscribe(x => OnPanUpdated(x.EventArgs))
                .DisposeWith(_disposable);
        }

        private void OnIndexPropertyChanged(int newIndex)
        {
            if (_isPanning || newIndex < 0)
                return;

            ChangeSlide(newIndex);
        }

        private Animation FadeAnimation(int newIndex)
        {
            var fadeAnimation = new Animation();

            // First half fades from the current opacity to MinimumOpacity and commits the new
            // index when it ends, while the pages are dim.
            fadeAnimation.Add(0, 0.5, new Animation(value => _pagesStack.Opacity = value, _pagesStack.Opacity, MinimumOpacity, null,
                () =>
                {
                    CurrentItemIndex = newIndex;
                }));

            fadeAnimation.Add(0.5, 1, new Animation(value => _pagesStack.Opacity = value, MinimumOpacity, 1));
            return fadeAnimation;
        }

        private void ChangeSlide(int newIndex)
        {
            var slideAnimation = new Animation();

            slideAnimation.Add(0, 1, FadeAnimation(newIndex));

            // Runs alongside the fade over the same 250 ms; for example, Width 400 and newIndex 2
            // move TranslationX to -800 and set _lastPageOffset to 800.
            slideAnimation.Add(0, 1, new Animation(value => _contentGrid.TranslationX = value, _contentGrid.TranslationX, -Width * newIndex));

            slideAnimation.Commit(
                this,
                "ChangeSlideAnimation",
                length: 250,
                easing: Easing.SinInOut
            );

            // Actualizamos el ultimo offset generado tras la animacion de cambio de diapositiva
            _lastPageOffset = Width * newIndex;
        }

        /// <summary>
        /// Handler que se ejecuta en el evento de gesto. Este implementa la logica de que se ejecuta en el Carousel en base al gesto cursado
        /// </summary>
        /// <param name="e">Argumentos del evento PanUpdated</param>
        private void OnPanUpdated(PanUpdatedEventArgs e)
        {
            // Only Running events refresh the stored distance; the release branch reads the value
            // kept from the last one.
            if (e.StatusType == GestureStatus.Running)
                _recentRunningTotalX = e.TotalX;

            _isPanning = true;

            // Calculamos la distancia minima necesaria para iniciar la accion de cambio de diapositiva

            var panThreshold = Width / 2;

            if (e.StatusType == GestureStatus.Started)
            {
                _swipeStopWatch.Restart();
            }

            // Current grid position as a positive offset; below, dividing it by Width and rounding
            // gives the index.
            var nearestPageOffset = (-_contentGrid.TranslationX).RoundToInterval(Width);

            switch (e.StatusType)
            {
                // On release the grid snaps to the nearest page. If the gesture took under 0.1 s
                // and went farther than Width / 12 (Width / 2 divided by 6, so 33.3 units for
                // Width 400), it moves one more page: to the next when the drag went left
                // (negative X), to the previous when right, unless already at that end.
                case GestureStatus.Completed:
                case GestureStatus.Canceled:

                    _isPanning = false;

                    // The snap is started without waiting, so the index and offset below are set
                    // at once.
                    AsyncHelper.FireTaskAndForget(() => _contentGrid.TranslateTo(-nearestPageOffset, 0, 250));

                    CurrentItemIndex = (int)Math.Round(nearestPageOffset / Width);
                    _lastPageOffset = nearestPageOffset;

                    // Se comprueba si el recorrido ejecutado es suficientemente grande y elocidad suficientemente alta
                    if (WasAQuickSwipe(panThreshold) && CanChangeSlide(_recentRunningTotalX))
                    {
                        // Se dispara un cambio de diapositiva hacia el nuevo indice
                        ChangeSlide(_recentRunningTotalX < 0 ? CurrentItemIndex + 1 : CurrentItemIndex - 1);
                    }

                    break;

                default:

                    // Started and Running events may not drag past the first or last page.
                    if (!CanChangeSlide(e.TotalX))
                        return;

                    // The grid follows the finger from the resting page; resting at 800 with
                    // TotalX -50 gives TranslationX -850.
                    _contentGrid.TranslationX = -_lastPageOffset + e.TotalX;

                    break;
            }
        }


        private bool CanChangeSlide(double offset)
        {
            // A positive offset is a rightward drag toward the previous page and is refused on the
            // first page; a negative one heads to the next page and is refused on the last. The
            // source is counted on every call.
            return !(offset > 0 && CurrentItemIndex == 0) && !(offset < 0 && CurrentItemIndex == ItemSource.Count() - 1);
        }

        private bool WasAQuickSwipe(double slideTriggerDistance)
        {
            // Elapsed is read at release, so the whole gesture from Started must fit within 100
            // ms.
            return Math.Abs(_recentRunningTotalX) > (slideTriggerDistance / 6)
                && _swipeStopWatch.Elapsed < TimeSpan.FromSeconds(0.1);
        }
    }
}
