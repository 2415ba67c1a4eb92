/*
 * A Xamarin.Forms view that exposes a collection of dietary tags as a bindable property, so a
 * parent page can supply the tags through data binding.
 */
using System.Collections.Generic;
using ApiService.DTO.Dietary;
using NORRATEC.Mvvm.Xamarin.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components {

    public partial class DietaryTagsListComponent : ContentView {

        /// <summary>
        /// Registered as one-way, so the value flows from the binding source into this view; its
        /// default is null.
        /// </summary>
        public static readonly BindableProperty DietaryTagsProperty = BindablePropertyExtensions.CreateBindableProperty<DietaryTagsListComponent, IEnumerable<DietaryTag>>("DietaryTags", default(IEnumerable<DietaryTag>), BindingMode.OneWay, null, null, null, null, null);
        
        public IEnumerable<DietaryTag> DietaryTags {
            get {
                // Returns null until the property is set or bound.
                return ((IEnumerable<DietaryTag>)(base.GetValue(DietaryTagsProperty)));
            }
            set {
                base.SetValue(DietaryTagsProperty, value);
            }
        }
        
        public DietaryTagsListComponent() {
            // Builds the view from its XAML part.
            this.InitializeComponent();
        }
    }
}
