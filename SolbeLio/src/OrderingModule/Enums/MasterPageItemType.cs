#pragma warning disable SA1602
namespace SolbeLio.OrderingModule.Enums;

/// <summary>
/// Defines master page item types supported in this project.
/// </summary>
public enum MasterPageItemType
{
    /// <summary>
    /// Members carry no explicit values, so their order sets their numbers.
    /// </summary>
    Page,
    SubPage,
}
