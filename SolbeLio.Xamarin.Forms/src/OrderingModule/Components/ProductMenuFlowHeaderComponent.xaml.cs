/*
 * Holds a product's title, description, image address, kilojoule count and dietary tags as
 * bindable properties, so a page can bind product data into this header, whose layout comes from
 * the paired XAML. Each CLR property only forwards to SetValue or GetValue on its static
 * BindableProperty, so values set in code and values set by bindings share one store and raise the
 * same change notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using ApiService.DTO.Dietary;
using NORRATEC.Mvvm.Xamarin.AttachedProperties;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Xamarin.Forms.CoreModule.Components.BaseComponents;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components
{
    public partial class ProductMenuFlowHeaderComponent : ContentView
    {
        public static readonly BindableProperty TitleProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductMenuFlowHeaderComponent, string>(nameof(Title));

        public static readonly BindableProperty DescriptionProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductMenuFlowHeaderComponent, string>(
                nameof(Description));

        /// <summary>
        /// Unlike the other properties, this one is named through a lambda over Image rather than
        /// through nameof.
        /// </summary>
        public static readonly BindableProperty ImageProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductMenuFlowHeaderComponent, Uri>(
                view => view.Image);

        public static readonly BindableProperty KilojoulesProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductMenuFlowHeaderComponent, int>(
                nameof(Kilojoules));

        public static readonly BindableProperty DietaryTagsProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductMenuFlowHeaderComponent, IEnumerable<DietaryTag
            >>(
                nameof(DietaryTags));

        public string Title
        {
            set => SetValue(TitleProperty, value);
            get => (string) GetValue(TitleProperty);
        }

        public string Description
        {
            set => SetValue(DescriptionProperty, value);
            get => (string) GetValue(DescriptionProperty);
        }

        public Uri Image
        {
            set => SetValue(ImageProperty, value);
            get => (Uri) GetValue(ImageProperty);
        }

        public int Kilojoules
        {
            set => SetValue(KilojoulesProperty, value);
            // The stored value comes back as object and is unboxed here; the property is created
            // with int as its type.
            get => (int) GetValue(KilojoulesProperty);
        }

        public IEnumerable<DietaryTag> DietaryTags
        {
            set => SetValue(DietaryTagsProperty, value);
            get => (IEnumerable<DietaryTag>) GetValue(DietaryTagsProperty);
        }

        /// <summary>
        /// InitializeComponent builds the layout declared in the paired XAML, so it must run before
        /// any element named there is used.
        /// </summary>
        public ProductMenuFlowHeaderComponent() => InitializeComponent();
    }
}
