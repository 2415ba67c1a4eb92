using System;
using System.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui;
using MITAREL.DependencyInjection.Abstractions;

namespace NORRATEC.Mvvm.Interfaces.Maui.Abstractions;

/// <inheritdoc cref="NorratecShellPage" />
public abstract class NorratecShellPage<TViewModel> : NorratecShellPage, INorratecShellPage<TViewModel>, IDisposable
    where TViewModel : class, IShellViewModelBase
{
    private bool _isDisposed;

    public TViewModel? ViewModel
    {
        get => BindingContext as TViewModel;
        private init => BindingContext = value;
    }

    /// <inheritdoc cref="INorratecShellPage{TViewModel}" />
    protected NorratecShellPage()
    {
        ViewModel = MitarelServiceProvider.Get<TViewModel>();

        ViewModel.CallViewModelCreated();
    }

    #region Dispose

    protected virtual void Dispose(bool disposing)
    {
        // Repeated calls do nothing once disposal has completed.
        if (_isDisposed) return;

        if (disposing)
        {
            // We have to clear BindingContext reference
            // to avoid cross-referencing with ViewModel
            BindingContext = null;

            // Note: casting on foreach doesn't work because it assigns 'descendant' as 'var', not as 'Element'
            var descendants =
                this.GetVisualTreeDescendants().OfType<IDisposable>().Except([this]);

            // The page itself is excluded; _isDisposed is only set at the end, so disposing it
            // here would recurse.
            foreach (var descendant in descendants)
            {
                descendant.Dispose();
            }

            // The native handler is disconnected last, after the child controls have been
            // disposed.
            Handler?.DisconnectHandler();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion // Dispose
}
