/*
 * Extends CollectionView with an awaitable scroll that reports whether the scroll moved and which
 * item was first visible. A pan recognizer tracks whether the user is dragging. ScrollToAsync
 * resets the shared counters, starts ScrollTo and waits for Scrolled events to go quiet. Meanwhile
 * OnScrolled counts events, and UpdateVisibleItemsIndexes, called from outside, records the first
 * visible index. Overlapping calls share and reset the same fields.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CommonModule.Components
{
    public class CustomCollectionView : CollectionView
    {
        private bool _isManuallyScrolled;
        
        private int _firstItemIndex;
        private int _onScrolledExecutionCount;

        public CustomCollectionView()
        {
            var pan = new PanGestureRecognizer();
            // True while a pan is in progress, because any status other than Canceled or
            // Completed, such as Started or Running, counts as dragging.
            pan.PanUpdated += (_, e) => _isManuallyScrolled =
                !new[] {GestureStatus.Canceled, GestureStatus.Completed}.Contains(e.StatusType);
            GestureRecognizers.Add(pan);
        }

        public async Task<(bool isSuccessful, int firstShownItemIndex)> ScrollToAsync(
            int index,
            int groupIndex = -1,
            ScrollToPosition scrollToPosition = ScrollToPosition.Start,
            bool animate = true,
            CancellationToken cancellationToken = default)
        {
            // Reset before subscribing so that the count and index reflect only this scroll.
            _firstItemIndex = 0;
            _onScrolledExecutionCount = 0;
            
            if (cancellationToken.IsCancellationRequested)
            {
                return (false, _firstItemIndex);
            }

            // Waits for programmatic scrolling to settle: events during a user pan are ignored,
            // and 300 ms of quiet after subscribing or after the last event completes it.
            // Cancellation ends the wait with a TaskCanceledException.
            var settled = Observable.FromEventPattern<EventHandler<ItemsViewScrolledEventArgs>, ItemsViewScrolledEventArgs>(
                    ev => Scrolled += ev,
                    ev => Scrolled -= ev)
                .Where(_ => !_isManuallyScrolled)
                .Select(_ => true)
                .StartWith(false)
                .Throttle(TimeSpan.FromMilliseconds(300))
                .FirstAsync()
                .ToTask(cancellationToken);

            ScrollTo(index, groupIndex, scrollToPosition, animate);
            
            if (cancellationToken.IsCancellationRequested)
            {
                return (false, _firstItemIndex);
            }
            
            await settled;

            // Success needs more than two OnScrolled calls since the reset: three events give true
            // and two give false. The index is whatever UpdateVisibleItemsIndexes last stored, or
            // else 0.
            return (_onScrolledExecutionCount > 2, _firstItemIndex);
        }

        public void UpdateVisibleItemsIndexes(int firstVisibleItemIndex) => _firstItemIndex = firstVisibleItemIndex;

        protected override void OnScrolled(ItemsViewScrolledEventArgs e)
        {
            _onScrolledExecutionCount++;
            
            base.OnScrolled(e);
        }
    }
}
