/*
 * Extension helpers that walk a VisualElement's Parent chain to find its page or its nearest
 * ancestor of a given type. Built on that walk, they scroll an element into view and find or
 * recolor a Label named after an element's StyleId. Other helpers read bindings by reflecting on
 * non-public members and search a view tree depth-first for the first entry or picker. The rest
 * run awaitable height, width and background color animations that complete a TaskCompletionSource
 * from Animate's finished callback.
 */
using System.Reflection;
using MITAREL.Agnostics.Extensions;

namespace NORRATEC.Mvvm.Maui.Extensions;
public static class VisualElementExtensions
{
    public static Page? GetPage(this VisualElement element)
    {
        if (element == null)
            throw new ArgumentNullException(nameof(element));

        // Short circut control is a page
        if (element.GetType() == typeof(Page))
            return element as Page;

        // Walks up from the direct parent, and the first ancestor whose type passes IsOrInherits
        // against Page wins, so a nested page returns the closest one.
        Element? parent = element.Parent;
        while (parent != null)
        {
            if (parent.GetType().IsOrInherits(typeof(Page)))
                return parent as Page;
            parent = parent.Parent;
        }

        return null;
    }

    public static void ScrollTo(this VisualElement element, ScrollToPosition position = ScrollToPosition.Start, bool animated = true)
    {
        if (element == null)
            throw new ArgumentNullException(nameof(element));

        var scrollView = element.GetFirstParent<ScrollView>();
        // The scroll task is not awaited, so this returns before scrolling ends.
        scrollView?.ScrollToAsync(element, position, animated);
    }

    public static T? GetFirstParent<T>(this VisualElement element)
        where T : VisualElement
    {
        if (element == null)
            throw new ArgumentNullException(nameof(element));

        // For the element itself only an exact type match counts, while ancestors are tested with
        // IsOrInherits; null comes back when nothing matches.
        if (element.GetType() == typeof(T))
            return element as T;

        Element? parent = element.Parent;
        while (parent != null)
        {
            if (parent.GetType().IsOrInherits(typeof(T)))
                return parent as T;
            parent = parent.Parent;
        }

        return default;
    }

    #region Labels

    public static Label? GetLabel(this VisualElement element)
    {
        // StyleId is used as the name of the matching label on the page. For example, an Entry
        // with StyleId "Email" finds the page's Label named "Email"; no StyleId or no page gives
        // null.
        if (element == null || string.IsNullOrEmpty(element.StyleId))
            return null;

        var page = element.GetPage();
        return page == null
            ? null
            : page.FindByName<Label>(element.StyleId);
    }

    public static void HighlightLabel(this VisualElement element, Color color)
    {
        var label = element.GetLabel();
        if (label != null)
            label.TextColor = color;
    }

    #endregion

    #region Text Box Hint Check

    public static Binding? GetBinding(this BindableObject self, BindableProperty property)
    {
        // Looks up BindableObject's declared GetContext method, invokes it with the property, then
        // reads the Binding field of the returned context; each lookup that finds nothing yields
        // null through the null-conditional chain.
        var getContext = typeof(BindableObject).GetTypeInfo().GetDeclaredMethod("GetContext");
        var context = getContext?.Invoke(self, new[] { property });
        var field = context?.GetType().GetTypeInfo().GetDeclaredField("Binding");
        var value = field?.GetValue(context);
        return value as Binding;
    }

    public static object? GetBindingExpression(this Binding self)
    {
        // Reads the _expression field declared directly on the binding's runtime type; a null
        // binding or a type without that field gives null.
        var field = self?.GetType().GetTypeInfo().GetDeclaredField("_expression");
        return field?.GetValue(self);
    }

    /// <summary>
    /// Depth-first search: each child is tested before its descendants, and the first entry or
    /// picker passing the predicate is returned; a null predicate accepts any input control.
    /// </summary>
    public static VisualElement? FindFirstInput(this IEnumerable<View> children, Func<VisualElement, bool>? predicate = null)
    {
        foreach (var child in children)
        {
            if (IsInputControl(child) && MatchesPredicate(child, predicate))
                return child;

            // Recurses into the child's own children, so a match nested there is returned before
            // later siblings are tried.
            var subChild = FindFirstInput(GetChildren(child), predicate);
            if (subChild != null && MatchesPredicate(subChild, predicate))
                return subChild;
        }
        return null;
    }

    #endregion

    #region Accordian

    public static Task<bool> HeightToAsync(this VisualElement self, string name, double toHeight, uint length = 250U, Easing? easing = null)
    {
        easing ??= Easing.Linear;

        // Interpolates from whatever Height is at each tick and writes HeightRequest; from 100 to
        // 200 at t = 0.5 gives 150 if Height is still 100.
        double transform(double t) => self.Height + t * (toHeight - self.Height);
        void action(double h) => self.HeightRequest = h;
        var taskCompletionSource = new TaskCompletionSource<bool>();

        self.Animate(name, transform, action, rate: 16U, length: length, easing: easing,
                      finished: (_, c) => taskCompletionSource.SetResult(c));

        return taskCompletionSource.Task;
    }

    public static Task<bool> WidthToAsync(this VisualElement self, string name, double toWidth, uint length = 250U, Easing? easing = null)
    {
        easing ??= Easing.Linear;

        double transform(double t) => self.Width + t * (toWidth - self.Width);
        void action(double w) => self.WidthRequest = w;
        var taskCompletionSource = new TaskCompletionSource<bool>();

        self.Animate(name, transform, action, rate: 16U, length: length, easing: easing,
                      finished: (_, c) => taskCompletionSource.SetResult(c));

        return taskCompletionSource.Task;
    }

    public static Task<bool> BackgroundColorToAsync(this VisualElement self, string name, Color toColor, uint length = 250U, Easing? easing = null)
    {
        easing ??= Easing.Linear;
        var taskCompletionSource = new TaskCompletionSource<bool>();

        Color transform(double t)
        {
            // A null BackgroundColor counts as transparent, and the start color is read again on
            // every tick.
            var from = self.BackgroundColor ?? Colors.Transparent;
            var cr = from.Red + t * (toColor.Red - from.Red);
            var cg = from.Green + t * (toColor.Green - from.Green);
            var cb = from.Blue + t * (toColor.Blue - from.Blue);
            var ca = from.Alpha + t * (toColor.Alpha - from.Alpha);
            return Color.FromRgba(cr, cg, cb, ca);
        }
        void action(Color w) => self.BackgroundColor = w;

        self.Animate(name, transform, action, rate: 16U, length: length, easing: easing,
                      finished: (_, c) => taskCompletionSource.SetResult(c));

        return taskCompletionSource.Task;
    }

    /// <summary>
    /// Returns a per-tick callback for building an Animation by hand instead of running one, using
    /// the same channel interpolation as BackgroundColorToAsync.
    /// </summary>
    public static Action<double> GetBackgroundColorToAnimationCallback(this VisualElement visualElement, Color colorTo, string fallbackColorToHex = "#00000000")
    {
        // A null colorTo falls back to the color parsed from the hex argument.
        var colorToApply = colorTo ?? Color.FromArgb(fallbackColorToHex);

        void callback(double v) => visualElement.BackgroundColor = transform(v);

        Color transform(double t)
        {
            var from = visualElement.BackgroundColor ?? Colors.Transparent;
            var cr = from.Red + t * (colorToApply.Red - from.Red);
            var cg = from.Green + t * (colorToApply.Green - from.Green);
            var cb = from.Blue + t * (colorToApply.Blue - from.Blue);
            var ca = from.Alpha + t * (colorToApply.Alpha - from.Alpha);
            return Color.FromRgba(cr, cg, cb, ca);
        }

        return callback;
    }

    #endregion

    #region Private

    private static bool MatchesPredicate(IElement item, Func<VisualElement, bool>? predicate) => predicate == null || item is VisualElement typedChild && predicate(typedChild);
    /// <summary>
    /// A view enumerating IView children is checked first and cast to View. A ScrollView yields its
    /// Content's children rather than the Content itself, and any other view, including a null
    /// Content, yields nothing, which ends the recursion.
    /// </summary>
    private static IEnumerable<View> GetChildren(View control) => control is IEnumerable<IView> enumerable
        ? enumerable.Cast<View>()
        : control is ScrollView scrollView ? GetChildren(scrollView.Content) : (IEnumerable<View>)[];

    /// <summary>
    /// Only views implementing the IPicker or IEntry interfaces count as inputs.
    /// </summary>
    private static bool IsInputControl(IView view) => view is IPicker || view is IEntry;

    #endregion
}
