/*
 * Says whether a cart item is a single product (0) or a menu flow (1).
 */
namespace NORRATEC.Interfaces.Models.TaguchiModels;

public enum TaguchiCartItemType
{
  Product = 0,
  MenuFlow = 1,
}
