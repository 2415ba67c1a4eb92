// Stand-in for MemoryToolkit.Maui: reports views that stay alive after they have been unloaded.
using System.Diagnostics;

namespace MemoryToolkit.Maui;

/// <summary>
/// With Cascade set on a view, each time the view is unloaded it and every view below it are
/// watched through weak references; whatever is still alive after a full collection a short while
/// later is reported on the trace as a possible leak.
/// </summary>
public static class LeakMonitorBehavior
{
    private static readonly TimeSpan CollectionDelay = TimeSpan.FromSeconds(2);

    public static readonly BindableProperty CascadeProperty =
        BindableProperty.CreateAttached("Cascade", typeof(bool), typeof(LeakMonitorBehavior), false,
            propertyChanged: OnCascadeChanged);

    public static bool GetCascade(BindableObject view) => (bool)view.GetValue(CascadeProperty);

    public static void SetCascade(BindableObject view, bool value) => view.SetValue(CascadeProperty, value);

    private static void OnCascadeChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is not VisualElement view)
        {
            return;
        }

        view.Unloaded -= OnUnloaded;
        if ((bool)newValue)
        {
            view.Unloaded += OnUnloaded;
        }
    }

    private static void OnUnloaded(object? sender, EventArgs e)
    {
        if (sender is not VisualElement view)
        {
            return;
        }

        var watched = view.GetVisualTreeDescendants()
            .Prepend(view)
            .Select(element => (Name: element.GetType().FullName ?? element.GetType().Name, Reference: new WeakReference(element)))
            .ToList();

        _ = ReportSurvivorsAsync(watched);
    }

    private static async Task ReportSurvivorsAsync(List<(string Name, WeakReference Reference)> watched)
    {
        await Task.Delay(CollectionDelay).ConfigureAwait(false);

        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();

        foreach (var (name, _) in watched.Where(entry => entry.Reference.IsAlive))
        {
            Trace.WriteLine($"MemoryToolkit.Maui: {name} is still alive after it was unloaded (possible leak).");
        }
    }
}
