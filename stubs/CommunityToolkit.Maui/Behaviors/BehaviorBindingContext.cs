// Stand-in for CommunityToolkit.Maui: gives a behavior the binding context of the view it is attached to.
namespace CommunityToolkit.Maui.Behaviors;

/// <summary>
/// Behaviors do not inherit a binding context, so "{Binding ...}" on a behavior property would find
/// nothing; while attached, the behavior's BindingContext follows the view's.
/// </summary>
internal static class BehaviorBindingContext
{
    public static void Follow(Behavior behavior, BindableObject view) =>
        behavior.SetBinding(BindableObject.BindingContextProperty, new Binding(nameof(BindableObject.BindingContext), source: view));

    public static void Release(Behavior behavior) =>
        behavior.RemoveBinding(BindableObject.BindingContextProperty);
}
