/*
 * One parameterless NavigateBack method for types that take part in back navigation.
 */
namespace SolbeLio.CoreModule.Interfaces;

public interface INavigateBack
{
    void NavigateBack();
}
