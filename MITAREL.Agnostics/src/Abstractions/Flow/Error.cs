namespace MITAREL.Agnostics.Abstractions.Flow;

/// <summary>
/// The failure side of a Result: a message telling what went wrong.
/// </summary>
public class Error
{
    public Error(string message)
    {
        Message = message;
    }

    public string Message { get; }

    public static explicit operator Error(string message) => new(message);

    public override string ToString() => Message;
}
