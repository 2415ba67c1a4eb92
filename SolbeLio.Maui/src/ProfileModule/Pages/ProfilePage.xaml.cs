using System;
using Microsoft.Extensions.DependencyInjection;
using System.Reactive.Disposables;
using MITAREL.DependencyInjection.Abstractions;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.Maui.CoreModule.BaseObjects;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;
using SolbeLio.ProfileModule.ViewModels;

namespace SolbeLio.Maui.ProfileModule.Pages;

/// <summary>
/// Glowna profilu uzytkownika
/// </summary>
public partial class ProfilePage : SolbeLioTabPage<ProfileViewModel>, IDisposable
{
    #region Fields 

    private readonly CompositeDisposable _disposable;
    private bool _isDisposed;
    #endregion

    #region ctor

    /// <summary>
    ///ctor
    /// </summary>
    public ProfilePage()
    {
        InitializeComponent();

        var memberSubject = MitarelServiceProvider.Get<SolbeLioMemberSubject>();

        _disposable = new CompositeDisposable();
        // Each member change re-picks the status-bar style, so sign-in and sign-out update it
        // while the page lives. The subscription is held until dispose so it stops calling into a
        // discarded page.
        memberSubject
            .Subscribe(OnMemberChanged)
            .DisposeWith(_disposable);
    }

    #endregion

    #region Methods

    private void OnMemberChanged(SolbeLioMember memberModel)
    {
        // Member view's status-bar contrast follows the header's brightness; a header color with
        // luminosity above half gets dark content. A null member, or one not signed in, falls
        // through to light content.
        if (memberModel?.IsMemberLogged == true)
        {
            // W przypadku zalogowanego uzytkownika sprawdzam, czy header profilu posiada jasny czy ciemny kolor i na tej podstawie ustalam jaki kolor ma miec statusbar
            StatusBarContentColorStyle = ProfilePageMemberHeaderComponent.BackgroundColor.GetLuminosity() <= 0.5 ? NORRATEC.Mvvm.Interfaces.Enums.ColorStyle.Light : NORRATEC.Mvvm.Interfaces.Enums.ColorStyle.Dark;
        }
        else
        {
            StatusBarContentColorStyle = NORRATEC.Mvvm.Interfaces.Enums.ColorStyle.Light;
        }
    }


    protected override void Dispose(bool disposing)
    {
        // The flag makes repeated Dispose calls release the subscription only once, while the base
        // class still receives every call.
        if (!_isDisposed)
        {
            _isDisposed = true;
            if (disposing)
            {
                _disposable.Dispose();
            }
        }

        base.Dispose(disposing);
    }
    #endregion
}
