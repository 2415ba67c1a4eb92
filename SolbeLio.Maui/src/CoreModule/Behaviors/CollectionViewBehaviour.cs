#if ANDROID
using Android.Views;
#endif
using Microsoft.Maui.Controls.Handlers.Items;

namespace SolbeLio.Maui.CoreModule.Behaviors;

/// <summary>
/// Platform behavior for CollectionView with no members of its own.
/// </summary>
public class CollectionViewBehaviour : PlatformBehavior<CollectionView>
{
}
