/*
 * An immutable wrapper that carries only a TableOrderingScannerResultType.
 */
using SolbeLio.CoreModule.Enums;

namespace SolbeLio.CoreModule.NavigationModels;

public readonly struct TableOrderingScannerResultModel
{
    public TableOrderingScannerResultType Type { get; }
    
    public TableOrderingScannerResultModel(TableOrderingScannerResultType type)
    {
        Type = type;
    }
}
