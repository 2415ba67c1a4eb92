namespace MITAREL.Agnostics.Abstractions.Flow;

/// <summary>
/// Either data (success) or an error (failure). A failure may come without an error object
/// (Failure), when the caller has nothing to tell beyond the fact that it failed.
/// </summary>
public readonly struct Result<TData, TError>
{
    public Result(TData data)
    {
        Data = data;
        Error = default;
        IsSuccess = true;
    }

    public Result(TError error)
    {
        Data = default;
        Error = error;
        IsSuccess = false;
    }

    public static Result<TData, TError> Failure => new(default(TError)!);

    public bool IsSuccess { get; }

    public bool IsFailure => !IsSuccess;

    public TData? Data { get; }

    public TError? Error { get; }

    /// <summary>
    /// True on success, with the data (which may itself be null) in <paramref name="data"/>.
    /// </summary>
    public bool TryGetData(out TData? data)
    {
        data = Data;
        return IsSuccess;
    }

    public static implicit operator Result<TData, TError>(TData data) => new(data);

    public static implicit operator Result<TData, TError>(TError error) => new(error);
}
