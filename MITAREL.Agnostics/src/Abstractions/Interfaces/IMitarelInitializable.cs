namespace MITAREL.Agnostics.Abstractions.Interfaces;

/// <summary>
/// An object that must be set up once before it is used.
/// </summary>
public interface IMitarelInitializable
{
    void Initialize();
}
