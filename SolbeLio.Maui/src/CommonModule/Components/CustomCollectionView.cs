/*
 * Emulates padding along the scroll axis by replacing Header and Footer with empty ContentViews
 * sized to the leading and trailing sides. Setting Padding or changing ItemsLayout rebuilds these
 * spacers. ScrollTo only raises ScrollToChanged for a subscriber to act on.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui;

namespace SolbeLio.Maui.CommonModule.Components;

public class CustomCollectionView : CollectionView
{
    private Thickness _padding;
    public event EventHandler<ScrollToChangedEventArgs> ScrollToChanged;
    public bool IsProgramaticallyScrolling { get; set; } = false;
    public Thickness Padding
	{
        get { return _padding; }
        set
        {
            _padding = value;
            UpdatePadding(value);
        }
    }
    protected override void OnPropertyChanged(string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (propertyName == StructuredItemsView.ItemsLayoutProperty.PropertyName)
        {
            UpdatePadding(Padding);
        }
    }

    private void UpdatePadding(Thickness padding)
    {
        // Clearing first means a zero side leaves no spacer; any Header or Footer set elsewhere is
        // overwritten.
        Header = null;
        Footer = null;

        var layout = ItemsLayout as ItemsLayout;
        if (layout == null) return;

		// E.g. Thickness(10,5,20,5) on a horizontal layout gives a 10-wide header and 20-wide
		// footer; top and bottom go unused.
		if (layout.Orientation == ItemsLayoutOrientation.Horizontal)
		{
			AddHeaderIfNeeded(padding.Left, true);
			AddFooterIfNeeded(padding.Right, true);
		}
		else
		{
			AddHeaderIfNeeded(padding.Top, false);
			AddFooterIfNeeded(padding.Bottom, false);
		}
	}

    private void AddHeaderIfNeeded(double padding, bool isHorizontal)
    {
        if (padding <= 0) return;

        var emptyView = new ContentView();
        if (isHorizontal)
            emptyView.WidthRequest = padding;
        else
            emptyView.HeightRequest = padding;

        Header = emptyView;
    }

    private void AddFooterIfNeeded(double padding, bool isHorizontal)
    {
        if (padding <= 0) return;

        var emptyView = new ContentView();
        if (isHorizontal)
            emptyView.WidthRequest = padding;
        else
            emptyView.HeightRequest = padding;

        Footer = emptyView;
    }

    public void ScrollTo(int item, int groupIndex = -1, bool animate = true)
    {
        // Nothing in this class resets this flag.
        IsProgramaticallyScrolling = true;
        ScrollToChanged?.Invoke(this, new (item, groupIndex, animate));
    }
}
