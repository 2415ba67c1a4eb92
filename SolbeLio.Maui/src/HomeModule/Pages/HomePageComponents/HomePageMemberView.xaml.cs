/*
 * Builds the member home view: eleven section templates go into Resources and a selector, and a
 * vertical stack shows one template per item of the view model's MemberSectionsOrderSetting.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using SolbeLio.HomeModule.Enums;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.HomeModule.Selectors;

namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

public partial class HomePageMemberView : ContentView
{
	/// <summary>
	/// Creates each template before the selector that holds them; the binding reads
	/// MemberSectionsOrderSetting again whenever that property's change is raised.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
	[global::System.Diagnostics.CodeAnalysis.MemberNotNull("HomePageMemberViewHost")]
	private void InitializeComponent()
	{
		var scope = NameScope.GetNameScope(this) as NameScope ?? new NameScope();
		NameScope.SetNameScope(this, scope);
		((INameScope)scope).RegisterName("HomePageMemberViewHost", this);
		if (StyleId is null)
			StyleId = "HomePageMemberViewHost";
		HomePageMemberViewHost = this;

		var welcomeTemplate = new DataTemplate();
		var welcomeLoader = new WelcomeSectionLoader
		{
			_scope0 = scope, _scope1 = scope, _scope2 = scope, _scope3 = scope, _scope4 = scope, _scope5 = scope, _scope6 = scope, _scope7 = scope, _scope8 = scope, _scope9 = scope,
			_scope10 = scope, _scope11 = scope, _scope12 = scope, _scope13 = scope, _scope14 = scope, _scope15 = scope, _scope16 = scope, _scope17 = scope, _scope18 = scope, _scope19 = scope,
			_scope20 = scope, _scope21 = scope, _scope22 = scope, _scope23 = scope, _scope24 = scope, _scope25 = scope, _scope26 = scope, _scope27 = scope, _scope28 = scope, _scope29 = scope,
			_scope30 = scope, _scope31 = scope, _scope32 = scope, _scope33 = scope, _scope34 = scope, _scope35 = scope, _scope36 = scope, _scope37 = scope, _scope38 = scope, _scope39 = scope,
			_scope40 = scope, _scope41 = scope, _scope42 = scope, _scope43 = scope, _scope44 = scope, _scope45 = scope, _scope46 = scope, _scope47 = scope, _scope48 = scope, _scope49 = scope,
			_scope50 = scope, _scope51 = scope, _scope52 = scope, _scope53 = scope, _scope54 = scope, _scope55 = scope, _scope56 = scope,
			parentValues = new object[] { welcomeTemplate, this },
			root = this,
		};
		welcomeTemplate.LoadTemplate = welcomeLoader.LoadDataTemplate;
		Resources.Add("WelcomeTemplate", welcomeTemplate);

		var paymentFailedTemplate = new DataTemplate();
		var paymentFailedLoader = new PaymentFailedSectionLoader
		{
			_scope0 = scope, _scope1 = scope, _scope2 = scope, _scope3 = scope, _scope4 = scope, _scope5 = scope, _scope6 = scope, _scope7 = scope, _scope8 = scope, _scope9 = scope,
			_scope10 = scope, _scope11 = scope, _scope12 = scope, _scope13 = scope, _scope14 = scope, _scope15 = scope, _scope16 = scope, _scope17 = scope, _scope18 = scope, _scope19 = scope,
			_scope20 = scope, _scope21 = scope, _scope22 = scope, _scope23 = scope, _scope24 = scope, _scope25 = scope, _scope26 = scope, _scope27 = scope, _scope28 = scope, _scope29 = scope,
			_scope30 = scope, _scope31 = scope, _scope32 = scope, _scope33 = scope, _scope34 = scope, _scope35 = scope, _scope36 = scope, _scope37 = scope, _scope38 = scope, _scope39 = scope,
			_scope40 = scope, _scope41 = scope, _scope42 = scope, _scope43 = scope, _scope44 = scope, _scope45 = scope, _scope46 = scope, _scope47 = scope, _scope48 = scope, _scope49 = scope,
			_scope50 = scope, _scope51 = scope, _scope52 = scope, _scope53 = scope, _scope54 = scope, _scope55 = scope, _scope56 = scope,
			parentValues = new object[] { paymentFailedTemplate, this },
			root = this,
		};
		paymentFailedTemplate.LoadTemplate = paymentFailedLoader.LoadDataTemplate;
		Resources.Add("PaymentFailedTemplate", paymentFailedTemplate);

		var loyaltyProgramsTemplate = new DataTemplate();
		var loyaltyProgramsLoader = new LoyaltyProgramsSectionLoader
		{
			_scope0 = scope, _scope1 = scope, _scope2 = scope, _scope3 = scope, _scope4 = scope, _scope5 = scope, _scope6 = scope, _scope7 = scope, _scope8 = scope, _scope9 = scope,
			_scope10 = scope, _scope11 = scope, _scope12 = scope, _scope13 = scope, _scope14 = scope, _scope15 = scope, _scope16 = scope, _scope17 = scope, _scope18 = scope, _scope19 = scope,
			_scope20 = scope, _scope21 = scope, _scope22 = scope, _scope23 = scope, _scope24 = scope, _scope25 = scope, _scope26 = scope, _scope27 = scope, _scope28 = scope, _scope29 = scope,
			_scope30 = scope, _scope31 = scope, _scope32 = scope, _scope33 = scope, _scope34 = scope, _scope35 = scope, _scope36 = scope, _scope37 = scope, _scope38 = scope, _scope39 = scope,
			_scope40 = scope, _scope41 = scope, _scope42 = scope, _scope43 = scope, _scope44 = scope, _scope45 = scope, _scope46 = scope, _scope47 = scope, _scope48 = scope, _scope49 = scope,
			_scope50 = scope, _scope51 = scope, _scope52 = scope, _scope53 = scope, _scope54 = scope, _scope55 = scope, _scope56 = scope,
			parentValues = new object[] { loyaltyProgramsTemplate, this },
			root = this,
		};
		loyaltyProgramsTemplate.LoadTemplate = loyaltyProgramsLoader.LoadDataTemplate;
		Resources.Add("LoyaltyProgramsTemplate", loyaltyProgramsTemplate);

		var walletTemplate = new DataTemplate();
		var walletLoader = new WalletSectionLoader
		{
			_scope0 = scope, _scope1 = scope, _scope2 = scope, _scope3 = scope, _scope4 = scope, _scope5 = scope, _scope6 = scope, _scope7 = scope, _scope8 = scope, _scope9 = scope,
			_scope10 = scope, _scope11 = scope, _scope12 = scope, _scope13 = scope, _scope14 = scope, _scope15 = scope, _scope16 = scope, _scope17 = scope, _scope18 = scope, _scope19 = scope,
			_scope20 = scope, _scope21 = scope, _scope22 = scope, _scope23 = scope, _scope24 = scope, _scope25 = scope, _scope26 = scope, _scope27 = scope, _scope28 = scope, _scope29 = scope,
			_scope30 = scope, _scope31 = scope, _scope32 = scope, _scope33 = scope, _scope34 = scope, _scope35 = scope, _scope36 = scope, _scope37 = scope, _scope38 = scope, _scope39 = scope,
			_scope40 = scope, _scope41 = scope, _scope42 = scope, _scope43 = scope, _scope44 = scope, _scope45 = scope, _scope46 = scope, _scope47 = scope, _scope48 = scope, _scope49 = scope,
			_scope50 = scope, _scope51 = scope, _scope52 = scope, _scope53 = scope, _scope54 = scope, _scope55 = scope, _scope56 = scope,
			parentValues = new object[] { walletTemplate, this },
			root = this,
		};
		walletTemplate.LoadTemplate = walletLoader.LoadDataTemplate;
		Resources.Add("WalletTemplate", walletTemplate);

		var lastOrderTemplate = new DataTemplate();
		var lastOrderLoader = new LastOrderSectionLoader
		{
			_scope0 = scope, _scope1 = scope, _scope2 = scope, _scope3 = scope, _scope4 = scope, _scope5 = scope, _scope6 = scope, _scope7 = scope, _scope8 = scope, _scope9 = scope,
			_scope10 = scope, _scope11 = scope, _scope12 = scope, _scope13 = scope, _scope14 = scope, _scope15 = scope, _scope16 = scope, _scope17 = scope, _scope18 = scope, _scope19 = scope,
			_scope20 = scope, _scope21 = scope, _scope22 = scope, _scope23 = scope, _scope24 = scope, _scope25 = scope, _scope26 = scope, _scope27 = scope, _scope28 = scope, _scope29 = scope,
			_scope30 = scope, _scope31 = scope, _scope32 = scope, _scope33 = scope, _scope34 = scope, _scope35 = scope, _scope36 = scope, _scope37 = scope, _scope38 = scope, _scope39 = scope,
			_scope40 = scope, _scope41 = scope, _scope42 = scope, _scope43 = scope, _scope44 = scope, _scope45 = scope, _scope46 = scope, _scope47 = scope, _scope48 = scope, _scope49 = scope,
			_scope50 = scope, _scope51 = scope, _scope52 = scope, _scope53 = scope, _scope54 = scope, _scope55 = scope, _scope56 = scope,
			parentValues = new object[] { lastOrderTemplate, this },
			root = this,
		};
		lastOrderTemplate.LoadTemplate = lastOrderLoader.LoadDataTemplate;
		Resources.Add("LastOrderTemplate", lastOrderTemplate);

		var currentlyPlacedOrderTemplate = new DataTemplate();
		var currentlyPlacedOrderLoader = new CurrentlyPlacedOrderSectionLoader
		{
			_scope0 = scope, _scope1 = scope, _scope2 = scope, _scope3 = scope, _scope4 = scope, _scope5 = scope, _scope6 = scope, _scope7 = scope, _scope8 = scope, _scope9 = scope,
			_scope10 = scope, _scope11 = scope, _scope12 = scope, _scope13 = scope, _scope14 = scope, _scope15 = scope, _scope16 = scope, _scope17 = scope, _scope18 = scope, _scope19 = scope,
			_scope20 = scope, _scope21 = scope, _scope22 = scope, _scope23 = scope, _scope24 = scope, _scope25 = scope, _scope26 = scope, _scope27 = scope, _scope28 = scope, _scope29 = scope,
			_scope30 = scope, _scope31 = scope, _scope32 = scope, _scope33 = scope, _scope34 = scope, _scope35 = scope, _scope36 = scope, _scope37 = scope, _scope38 = scope, _scope39 = scope,
			_scope40 = scope, _scope41 = scope, _scope42 = scope, _scope43 = scope, _scope44 = scope, _scope45 = scope, _scope46 = scope, _scope47 = scope, _scope48 = scope, _scope49 = scope,
			_scope50 = scope, _scope51 = scope, _scope52 = scope, _scope53 = scope, _scope54 = scope, _scope55 = scope, _scope56 = scope,
			parentValues = new object[] { currentlyPlacedOrderTemplate, this },
			root = this,
		};
		currentlyPlacedOrderTemplate.LoadTemplate = currentlyPlacedOrderLoader.LoadDataTemplate;
		Resources.Add("CurrentlyPlacedOrderTemplate", currentlyPlacedOrderTemplate);

		var virtualBrandsTemplate = new DataTemplate();
		var virtualBrandsLoader = new VirtualBrandsSectionLoader
		{
			_scope0 = scope, _scope1 = scope, _scope2 = scope, _scope3 = scope, _scope4 = scope, _scope5 = scope, _scope6 = scope, _scope7 = scope, _scope8 = scope, _scope9 = scope,
			_scope10 = scope, _scope11 = scope, _scope12 = scope, _scope13 = scope, _scope14 = scope, _scope15 = scope, _scope16 = scope, _scope17 = scope, _scope18 = scope, _scope19 = scope,
			_scope20 = scope, _scope21 = scope, _scope22 = scope, _scope23 = scope, _scope24 = scope, _scope25 = scope, _scope26 = scope, _scope27 = scope, _scope28 = scope, _scope29 = scope,
			_scope30 = scope, _scope31 = scope, _scope32 = scope, _scope33 = scope, _scope34 = scope, _scope35 = scope, _scope36 = scope, _scope37 = scope, _scope38 = scope, _scope39 = scope,
			_scope40 = scope, _scope41 = scope, _scope42 = scope, _scope43 = scope, _scope44 = scope, _scope45 = scope, _scope46 = scope, _scope47 = scope, _scope48 = scope, _scope49 = scope,
			_scope50 = scope, _scope51 = scope, _scope52 = scope, _scope53 = scope, _scope54 = scope, _scope55 = scope, _scope56 = scope,
			parentValues = new object[] { virtualBrandsTemplate, this },
			root = this,
		};
		virtualBrandsTemplate.LoadTemplate = virtualBrandsLoader.LoadDataTemplate;
		Resources.Add("VirtualBrandsTemplate", virtualBrandsTemplate);

		var seatOrderingTemplate = new DataTemplate();
		var seatOrderingLoader = new SeatOrderingSectionLoader
		{
			_scope0 = scope, _scope1 = scope, _scope2 = scope, _scope3 = scope, _scope4 = scope, _scope5 = scope, _scope6 = scope, _scope7 = scope, _scope8 = scope, _scope9 = scope,
			_scope10 = scope, _scope11 = scope, _scope12 = scope, _scope13 = scope, _scope14 = scope, _scope15 = scope, _scope16 = scope, _scope17 = scope, _scope18 = scope, _scope19 = scope,
			_scope20 = scope, _scope21 = scope, _scope22 = scope, _scope23 = scope, _scope24 = scope, _scope25 = scope, _scope26 = scope, _scope27 = scope, _scope28 = scope, _scope29 = scope,
			_scope30 = scope, _scope31 = scope, _scope32 = scope, _scope33 = scope, _scope34 = scope, _scope35 = scope, _scope36 = scope, _scope37 = scope, _scope38 = scope, _scope39 = scope,
			_scope40 = scope, _scope41 = scope, _scope42 = scope, _scope43 = scope, _scope44 = scope, _scope45 = scope, _scope46 = scope, _scope47 = scope, _scope48 = scope, _scope49 = scope,
			_scope50 = scope, _scope51 = scope, _scope52 = scope, _scope53 = scope, _scope54 = scope, _scope55 = scope, _scope56 = scope,
			parentValues = new object[] { seatOrderingTemplate, this },
			root = this,
		};
		seatOrderingTemplate.LoadTemplate = seatOrderingLoader.LoadDataTemplate;
		Resources.Add("SeatOrderingTemplate", seatOrderingTemplate);

		var offersTemplate = new DataTemplate();
		var offersLoader = new OffersSectionLoader
		{
			_scope0 = scope, _scope1 = scope, _scope2 = scope, _scope3 = scope, _scope4 = scope, _scope5 = scope, _scope6 = scope, _scope7 = scope, _scope8 = scope, _scope9 = scope,
			_scope10 = scope, _scope11 = scope, _scope12 = scope, _scope13 = scope, _scope14 = scope, _scope15 = scope, _scope16 = scope, _scope17 = scope, _scope18 = scope, _scope19 = scope,
			_scope20 = scope, _scope21 = scope, _scope22 = scope, _scope23 = scope, _scope24 = scope, _scope25 = scope, _scope26 = scope, _scope27 = scope, _scope28 = scope, _scope29 = scope,
			_scope30 = scope, _scope31 = scope, _scope32 = scope, _scope33 = scope, _scope34 = scope, _scope35 = scope, _scope36 = scope, _scope37 = scope, _scope38 = scope, _scope39 = scope,
			_scope40 = scope, _scope41 = scope, _scope42 = scope, _scope43 = scope, _scope44 = scope, _scope45 = scope, _scope46 = scope, _scope47 = scope, _scope48 = scope, _scope49 = scope,
			_scope50 = scope, _scope51 = scope, _scope52 = scope, _scope53 = scope, _scope54 = scope, _scope55 = scope, _scope56 = scope,
			parentValues = new object[] { offersTemplate, this },
			root = this,
		};
		offersTemplate.LoadTemplate = offersLoader.LoadDataTemplate;
		Resources.Add("OffersTemplate", offersTemplate);

		var forYouTemplate = new DataTemplate();
		var forYouLoader = new ForYouSectionLoader
		{
			_scope0 = scope, _scope1 = scope, _scope2 = scope, _scope3 = scope, _scope4 = scope, _scope5 = scope, _scope6 = scope, _scope7 = scope, _scope8 = scope, _scope9 = scope,
			_scope10 = scope, _scope11 = scope, _scope12 = scope, _scope13 = scope, _scope14 = scope, _scope15 = scope, _scope16 = scope, _scope17 = scope, _scope18 = scope, _scope19 = scope,
			_scope20 = scope, _scope21 = scope, _scope22 = scope, _scope23 = scope, _scope24 = scope, _scope25 = scope, _scope26 = scope, _scope27 = scope, _scope28 = scope, _scope29 = scope,
			_scope30 = scope, _scope31 = scope, _scope32 = scope, _scope33 = scope, _scope34 = scope, _scope35 = scope, _scope36 = scope, _scope37 = scope, _scope38 = scope, _scope39 = scope,
			_scope40 = scope, _scope41 = scope, _scope42 = scope, _scope43 = scope, _scope44 = scope, _scope45 = scope, _scope46 = scope, _scope47 = scope, _scope48 = scope, _scope49 = scope,
			_scope50 = scope, _scope51 = scope, _scope52 = scope, _scope53 = scope, _scope54 = scope, _scope55 = scope, _scope56 = scope,
			parentValues = new object[] { forYouTemplate, this },
			root = this,
		};
		forYouTemplate.LoadTemplate = forYouLoader.LoadDataTemplate;
		Resources.Add("ForYouTemplate", forYouTemplate);

		var promotionsTemplate = new DataTemplate();
		var promotionsLoader = new PromotionsSectionLoader
		{
			_scope0 = scope, _scope1 = scope, _scope2 = scope, _scope3 = scope, _scope4 = scope, _scope5 = scope, _scope6 = scope, _scope7 = scope, _scope8 = scope, _scope9 = scope,
			_scope10 = scope, _scope11 = scope, _scope12 = scope, _scope13 = scope, _scope14 = scope, _scope15 = scope, _scope16 = scope, _scope17 = scope, _scope18 = scope, _scope19 = scope,
			_scope20 = scope, _scope21 = scope, _scope22 = scope, _scope23 = scope, _scope24 = scope, _scope25 = scope, _scope26 = scope, _scope27 = scope, _scope28 = scope, _scope29 = scope,
			_scope30 = scope, _scope31 = scope, _scope32 = scope, _scope33 = scope, _scope34 = scope, _scope35 = scope, _scope36 = scope, _scope37 = scope, _scope38 = scope, _scope39 = scope,
			_scope40 = scope, _scope41 = scope, _scope42 = scope, _scope43 = scope, _scope44 = scope, _scope45 = scope, _scope46 = scope, _scope47 = scope, _scope48 = scope, _scope49 = scope,
			_scope50 = scope, _scope51 = scope, _scope52 = scope, _scope53 = scope, _scope54 = scope, _scope55 = scope, _scope56 = scope,
			parentValues = new object[] { promotionsTemplate, this },
			root = this,
		};
		promotionsTemplate.LoadTemplate = promotionsLoader.LoadDataTemplate;
		Resources.Add("PromotionsTemplate", promotionsTemplate);

		var templateSelector = new HomePageMemberViewTemplateSelector
		{
			BrandsTemplate = virtualBrandsTemplate,
			CurrentlyPlacedOrderTemplate = currentlyPlacedOrderTemplate,
			ForYouTemplate = forYouTemplate,
			LastOrderTemplate = lastOrderTemplate,
			LoyaltyProgramsTemplate = loyaltyProgramsTemplate,
			OffersTemplate = offersTemplate,
			PaymentFailedTemplate = paymentFailedTemplate,
			PromotionsTemplate = promotionsTemplate,
			SeatOrderingTemplate = seatOrderingTemplate,
			WalletTemplate = walletTemplate,
			WelcomeTemplate = welcomeTemplate,
		};
		Resources.Add("HomePageMemberViewTemplateSelector", templateSelector);

		var sectionsLayout = new VerticalStackLayout
		{
			Spacing = 32d,
			Margin = new Thickness(0d, 32d, 0d, 0d),
		};
		BindableLayout.SetItemTemplateSelector(sectionsLayout, templateSelector);

		var sectionsBinding = new TypedBinding<HomeViewModel, IEnumerable<HomePageMemberSection>>(
			getter: static viewModel => viewModel is null ? (default, false) : (viewModel.MemberSectionsOrderSetting, true),
			setter: null,
			handlers: new[]
			{
				new Tuple<Func<HomeViewModel, object>, string>(static viewModel => viewModel, "MemberSectionsOrderSetting"),
			});
		sectionsLayout.SetBinding(BindableLayout.ItemsSourceProperty, sectionsBinding);

		SetValue(ContentView.ContentProperty, sectionsLayout);
	}
}
