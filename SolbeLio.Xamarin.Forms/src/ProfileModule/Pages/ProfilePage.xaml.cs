/*
 * Keeps the profile tab's status-bar text colour in step with the current member. The constructor
 * resolves the member subject and subscribes to it, and each emitted member picks the colour. The
 * subscription is held until Dispose releases it, at most once.
 */
using System;
using System.Reactive.Disposables;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Styles;
using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Logging;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Pages
{
	public partial class ProfilePage : SolbeLioTabPage<ProfileViewModel>, IDisposable
	{
		/// <summary>
		/// Owns the member-subject subscription so that disposing the page ends it.
		/// </summary>
		private readonly CompositeDisposable _disposable;
		private bool _isDisposed;

		public ProfilePage()
		{
			InitializeComponent();

			var memberSubject = ServiceProvider.ResolveService<SolbeLioMemberSubject>();
			_disposable = new CompositeDisposable();

			memberSubject
				.Subscribe(OnMemberChanged)
				.DisposeWith(_disposable);
		}

		private void OnMemberChanged(SolbeLioMember memberModel)
		{
			// A null member yields null here, which is not true, so it takes the logged-out
			// branch.
			if (memberModel?.IsMemberLogged == true)
			{
				// A header whose luminosity is at most half gets white text; lighter colours
				// get black.
				StatusBarContentColorStyle = ProfilePageMemberHeaderComponent.BackgroundColor.Luminosity <= 0.5 ? ColorStyle.White : ColorStyle.Black;
			}
            else
			{
                StatusBarContentColorStyle = ColorStyle.White;
            }
		}

		private void Dispose(bool disposing)
		{
			// Later calls return here, so the composite is disposed only once.
			if (_isDisposed) return;
			if (disposing) _disposable.Dispose();
			_isDisposed = true;
		}

		public void Dispose()
		{
			Dispose(true);
		}
	}
}
