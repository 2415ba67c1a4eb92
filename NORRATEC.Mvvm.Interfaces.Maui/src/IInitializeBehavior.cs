namespace NORRATEC.Mvvm.Interfaces.Maui;

/// <summary>
/// A behavior that can also be started and stopped for a view by hand, outside the view's own
/// load and unload.
/// </summary>
public interface IInitializeBehavior
{
    void Attach(View view);

    void Detach(View view);
}
