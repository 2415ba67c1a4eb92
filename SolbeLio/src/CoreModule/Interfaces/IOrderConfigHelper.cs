/*
 * Starts an order asynchronously and returns a bool; orderConfig is optional and defaults to
 * default(OrderConfigModel).
 */
using SolbeLio.CoreModule.Models;

namespace SolbeLio.CoreModule.Interfaces;

public interface IOrderConfigHelper
{
    Task<bool> StartOrderAsync(OrderConfigModel orderConfig = default);
}
