namespace SolbeLio.Maui.CommonModule.Components;

/// <summary>
/// A request to scroll a CustomCollectionView to the item at ItemIndex (offset by GroupIndex),
/// animated or not, for its platform handler to carry out.
/// </summary>
public class ScrollToChangedEventArgs(int itemIndex, int groupIndex, bool animate) : EventArgs
{
    public int ItemIndex { get; } = itemIndex;

    public int GroupIndex { get; } = groupIndex;

    public bool Animate { get; } = animate;
}
