namespace MITAREL.Core.Collections.Concurrent;

/// <summary>
/// How a <see cref="ConcurrentObservableList{T}"/> reports its changes.
/// </summary>
public class ConcurrentObservableListConfig
{
    /// <summary>
    /// Whether a removal tells listeners the index the item had; without it a removal carries the
    /// item only.
    /// </summary>
    public bool PassIndexOfRemovedItem { get; set; } = true;
}
