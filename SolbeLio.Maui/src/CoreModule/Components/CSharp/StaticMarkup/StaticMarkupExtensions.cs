/*
 * Extension methods that each set one property or attached property and return the receiver typed
 * as T, so calls chain without casting back to the concrete view. The generic constraints decide
 * where each method is available: VisualElement for colour, style and input; View for options,
 * margins and gestures; BindableObject for Grid placement; Layout and StackBase for children and
 * spacing. Bind builds its path string from a lambda through GetPath, which walks the expression's
 * chain of member accesses.
 */
using System.Linq.Expressions;
using SolbeLio.CoreModule.Resources.Fonts;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using SolbeLio.Maui.CoreModule.Components.Buttons;

namespace SolbeLio.Maui.CoreModule.Components.CSharp.StaticMarkup;

/// <summary>
/// Fluent setters for views built in C#: each sets one thing and returns the same object, so a
/// view and its children can be written as one expression.
/// </summary>
public static class StaticMarkupExtensions
{
    /// <summary>
    /// Hands the object out to a field, as x:Name does in XAML.
    /// </summary>
    public static T Name<T>(this T element, out T field) where T : Element
    {
        // The field is assigned in the middle of the expression, so a constructor can keep a
        // reference to a nested child without breaking the chain.
        field = element;
        return element;
    }

    public static T BackgroundColor<T>(this T element, Color color) where T : VisualElement
    {
        element.BackgroundColor = color;
        return element;
    }

    public static T Style<T>(this T element, Style style) where T : VisualElement
    {
        element.Style = style;
        return element;
    }

    public static T InputTransparent<T>(this T element, bool inputTransparent) where T : VisualElement
    {
        element.InputTransparent = inputTransparent;
        return element;
    }

    public static T HorizontalOptions<T>(this T view, LayoutOptions options) where T : View
    {
        view.HorizontalOptions = options;
        return view;
    }

    public static T VerticalOptions<T>(this T view, LayoutOptions options) where T : View
    {
        view.VerticalOptions = options;
        return view;
    }

    public static T Margin<T>(this T view, double horizontalSize, double verticalSize) where T : View
    {
        // Thickness(h, v) puts horizontalSize on the left and right and verticalSize on the top
        // and bottom; Margin(16, 8) gives 16, 8, 16, 8.
        view.Margin = new Thickness(horizontalSize, verticalSize);
        return view;
    }

    public static T Margin<T>(this T view, double left, double top, double right, double bottom) where T : View
    {
        view.Margin = new Thickness(left, top, right, bottom);
        return view;
    }

    /// <summary>
    /// Appends to the recognizers already on the view; earlier ones are kept.
    /// </summary>
    public static T GestureRecognizers<T>(this T view, params IGestureRecognizer[] gestureRecognizers) where T : View
    {
        foreach (var gestureRecognizer in gestureRecognizers)
        {
            view.GestureRecognizers.Add(gestureRecognizer);
        }

        return view;
    }

    public static T Row<T>(this T view, int row) where T : BindableObject
    {
        // Sets the Grid attached property on the child itself, so it can be called before the
        // child is added to any Grid.
        Grid.SetRow(view, row);
        return view;
    }

    public static T Column<T>(this T view, int column) where T : BindableObject
    {
        Grid.SetColumn(view, column);
        return view;
    }

    public static T ColumnSpan<T>(this T view, int columnSpan) where T : BindableObject
    {
        Grid.SetColumnSpan(view, columnSpan);
        return view;
    }

    public static Grid RowDefinitions(this Grid grid, params RowDefinition[] rowDefinitions)
    {
        // Replaces the whole collection, while Children appends to what is already there.
        grid.RowDefinitions = new RowDefinitionCollection(rowDefinitions);
        return grid;
    }

    /// <summary>
    /// Appends, so calling it twice adds both sets of children in call order.
    /// </summary>
    public static T Children<T>(this T layout, params IView[] children) where T : Layout
    {
        foreach (var child in children)
        {
            layout.Children.Add(child);
        }

        return layout;
    }

    public static T Spacing<T>(this T layout, double spacing) where T : StackBase
    {
        layout.Spacing = spacing;
        return layout;
    }

    public static T Content<T>(this T contentView, View content) where T : ContentView
    {
        contentView.Content = content;
        return contentView;
    }

    public static Label TextColor(this Label label, Color color)
    {
        label.TextColor = color;
        return label;
    }

    public static Label LineBreakMode(this Label label, LineBreakMode lineBreakMode)
    {
        label.LineBreakMode = lineBreakMode;
        return label;
    }

    public static BoxView Color(this BoxView boxView, Color color)
    {
        boxView.Color = color;
        return boxView;
    }

    public static T Color<T>(this T image, Color color) where T : FontImage
    {
        image.Color = color;
        return image;
    }

    public static T Size<T>(this T image, double size) where T : FontImage
    {
        image.Size = size;
        return image;
    }

    public static IconButton Icon(this IconButton iconButton, TaskIcon icon)
    {
        iconButton.Icon = icon;
        return iconButton;
    }

    public static TintedImageButton Source(this TintedImageButton button, ImageSource source)
    {
        button.Source = source;
        return button;
    }

    public static TintedImageButton IconColor(this TintedImageButton button, Color color)
    {
        button.IconColor = color;
        return button;
    }

    public static TintedImageButton IconMargin(this TintedImageButton button, double left, double top, double right, double bottom)
    {
        button.IconMargin = new Thickness(left, top, right, bottom);
        return button;
    }

    /// <summary>
    /// Binds targetProperty to the member the getter reads from the binding context (of type
    /// TBindingContext); with a setter the binding also writes back.
    /// </summary>
    public static T Bind<T, TBindingContext, TSource>(
        this T bindable,
        BindableProperty targetProperty,
        Expression<Func<TBindingContext, TSource>> getter,
        Action<TBindingContext, TSource>? setter = null)
        where T : BindableObject
    {
        // The setter only chooses TwoWay mode and is never invoked, since writes go through the
        // path; without a setter the mode is OneWay. No source is given, so the binding resolves
        // against the BindingContext.
        bindable.SetBinding(targetProperty, new Binding(GetPath(getter), setter is null ? BindingMode.OneWay : BindingMode.TwoWay));
        return bindable;
    }

    private static string GetPath(LambdaExpression getter)
    {
        // Members are pushed from the outermost access inward, and enumerating the Stack yields
        // them root-first; for c => c.Order.Name the walk sees Name and then Order, and the path
        // is Order.Name.
        var members = new Stack<string>();
        var expression = getter.Body;

        // The walk stops at the first node that is not a member access: the lambda parameter, a
        // method call, a conversion, or null for a static member.
        while (expression is MemberExpression member)
        {
            members.Push(member.Member.Name);
            expression = member.Expression;
        }

        // c => c gives Binding.SelfPath; a chain that does not end at the parameter throws
        // ArgumentException, for example c => c.Items.Count() or a value-type member boxed by a
        // Convert when TSource is object.
        return expression is ParameterExpression
            ? members.Count == 0 ? Binding.SelfPath : string.Join('.', members)
            : throw new ArgumentException($"Only member chains of the binding context can be bound: {getter}", nameof(getter));
    }
}
