/*
 * A compiled-XAML content view that exposes a single bindable string property, Text, which
 * defaults to empty and binds two-way.
 */
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components.Tags
{
   [XamlCompilation(XamlCompilationOptions.Compile)]
   [XamlFilePath("CoreModule/Components/Tags/OrderTypeTag.xaml")]
   public partial class OrderTypeTag : ContentView
   {
      /// <summary>
      /// Text is stored in TextProperty rather than a field, so bindings see every change made
      /// through it.
      /// </summary>
      public string Text { get => (string) GetValue(TextProperty); set => SetValue(TextProperty, value); }

      public OrderTypeTag()
      {
         InitializeComponent();
      }

      /// <summary>
      /// This field is assigned during static initialization, before any instance exists.
      /// </summary>
      public static readonly BindableProperty TextProperty = BindablePropertyExtensions.CreateBindableProperty<OrderTypeTag, string>(
         nameof(Text),
         string.Empty,
         BindingMode.TwoWay,
         null, null, null, null, null);
   }
}
