using System.ComponentModel.DataAnnotations;
using NORRATEC.Mvvm.Models;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.OrderingModule.ViewModels;

namespace SolbeLio.OrderingModule.Interfaces;

/// <summary>
/// Represents a product that can be used in "for you" & "promotions" section of <see cref="SolbeLio.OrderingModule.Views.OrderPage"/>.
/// </summary>
public interface IProductToDisplay
{
    /// <summary>
    /// Product type, e.g. "for you" or "promotions".
    /// </summary>
    ProductToDisplayType Type { get; }

    /// <summary>
    /// Menu flow identifier from menu flow orientated API endpoints.
    /// </summary>
    long? MenuFlowId { get; }

    /// <summary>
    /// Product identifier from product orientated API endpoints.
    /// </summary>
    long? ProductId { get; }
}
