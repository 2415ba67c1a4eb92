/*
 * Fills the offers carousel from a HomeViewModel's offers, rebuilding on construction and on each
 * binding-context change. The section is shown only when Offers is non-null and not empty, and
 * hidden otherwise. Each offer becomes an OfferTile with a 5-unit margin, bound to that offer's
 * title, description and list image URL.
 */
using System.ComponentModel;
using NORRATEC.Maui;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using CommunityToolkit.Mvvm.Input;
using Syncfusion.Maui.Expander;
using SolbeLio.CoreModule.Components;
using SolbeLio.Maui.CoreModule.Components.Offers;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Pages;
using SolbeLio.CoreModule.Pages.BasePages;
using SolbeLio.HomeModule.Enums;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.CoreModule.Components;
using SolbeLio.Maui.ResourcesModule.Strings;

namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class HomePageMemberView : ContentView
{
    #region Constructor
    public HomePageMemberView()
	{
		// Must come before BuildOffersView, because the XAML-named OffersSectionContainer is set
		// here.
		InitializeComponent();

		// Runs when the view is constructed and again whenever BindingContext changes.
		BuildOffersView();
	}

	protected override void OnBindingContextChanged()
	{
		base.OnBindingContextChanged();
		BuildOffersView();
	}
	#endregion Constructor

	#region Methods
    private void BuildOffersView()
    {
	    if (OffersSectionContainer is not null)
	    {
		    if (BindingContext is HomeViewModel homeViewModel)
		    {
			    // A null Offers fails this pattern too, so it hides the section.
			    if (homeViewModel.Offers is { IsEmpty: false })
			    {
				    OffersSectionContainer.IsVisible = true;
                    // Assumes the carousel is the third child; fewer children or another type
                    // there makes this throw.
                    CardCarousel card = (CardCarousel)OffersSectionContainer.SectionContainer.Children[2];

                    // The factory runs once per item, so each tile's bindings resolve against one
                    // OfferModel.
                    card.Items = new DataTemplate(() =>
                    {
                        OfferTile offerTile = new();
                        offerTile.SetBinding(OfferTile.TitleProperty, static (OfferModel s) => s.Title);
                        offerTile.SetValue(OfferTile.MarginProperty, new Thickness(5));
                        offerTile.SetBinding(OfferTile.DescriptionProperty, static (OfferModel s) => s.Description);
                        offerTile.SetBinding(OfferTile.ImageProperty, static (OfferModel s) => s.ListImage.Url);
                        return offerTile;
                    });
                    // The binding path resolves against the card's inherited HomeViewModel
                    // context.
                    card.SetBinding(CardCarousel.ItemsSourceProperty, static (HomeViewModel s) => s.Offers);
                }
			    else
			    {
				    OffersSectionContainer.IsVisible = false;
			    }
		    }
		    else
		    {
			    // Also covers a null BindingContext.
			    OffersSectionContainer.IsVisible = false;
            }
	    }
	}
    #endregion Methods
}
