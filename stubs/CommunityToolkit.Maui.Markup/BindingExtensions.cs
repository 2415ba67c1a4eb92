// Stand-in for CommunityToolkit.Maui.Markup: fluent bindings for views built in C#.
using System.Linq.Expressions;

namespace CommunityToolkit.Maui.Markup;

public static class BindingExtensions
{
    /// <summary>
    /// Binds targetProperty to path (on source, else on the binding context) and returns the
    /// object for further calls.
    /// </summary>
    public static TBindable Bind<TBindable>(
        this TBindable bindable,
        BindableProperty targetProperty,
        string path = ".",
        BindingMode mode = BindingMode.Default,
        IValueConverter? converter = null,
        object? converterParameter = null,
        string? stringFormat = null,
        object? source = null)
        where TBindable : BindableObject
    {
        bindable.SetBinding(targetProperty, new Binding(path, mode, converter, converterParameter, stringFormat, source));
        return bindable;
    }

    /// <summary>
    /// Binds targetProperty to the member chain the getter reads from a TBindingContext, for
    /// example (ProfileViewModel b) => b.LogInCommand binds the path "LogInCommand".
    /// </summary>
    public static TBindable Bind<TBindable, TBindingContext, TSource>(
        this TBindable bindable,
        BindableProperty targetProperty,
        Expression<Func<TBindingContext, TSource>> getter,
        BindingMode mode = BindingMode.Default,
        IValueConverter? converter = null,
        object? converterParameter = null,
        string? stringFormat = null,
        object? source = null)
        where TBindable : BindableObject =>
        bindable.Bind(targetProperty, GetPath(getter), mode, converter, converterParameter, stringFormat, source);

    private static string GetPath(LambdaExpression getter)
    {
        var members = new Stack<string>();
        var expression = getter.Body;

        while (true)
        {
            switch (expression)
            {
                case UnaryExpression { NodeType: ExpressionType.Convert or ExpressionType.ConvertChecked } conversion:
                    expression = conversion.Operand;
                    break;
                case MemberExpression member:
                    members.Push(member.Member.Name);
                    expression = member.Expression;
                    break;
                case ParameterExpression:
                    return members.Count == 0 ? "." : string.Join('.', members);
                default:
                    throw new ArgumentException($"Only member chains of the binding context can be bound: {getter}", nameof(getter));
            }
        }
    }
}
