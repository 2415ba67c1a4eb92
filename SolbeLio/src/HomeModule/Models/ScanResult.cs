namespace SolbeLio.HomeModule.Models;

/// <summary>
/// The text read from a scanned code.
/// </summary>
public sealed record ScanResult(string Text);
