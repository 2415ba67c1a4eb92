using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

/// <summary>
/// Componente de interfaz de usuario que muestra los ingredientes de una sección de productos en un menú.
/// </summary>
/// <remarks>
///         Esta clase administra el enlace de datos y la presentación de los ingredientes asociados con una
///         <see cref="SolbeLioProductSection"/>.
/// </remarks>
public partial class ProductIngredientExpanderContainer : ContentView, IDisposable
{
	#region Constructor

    /// <summary>
    /// Inicializa una nueva instancia de la clase <see cref="ProductIngredientExpanderContainer"/>.
    /// </summary>
    /// <remarks>
    ///           Este constructor configura los componentes de la interfaz de usuario necesarios y define el 
    ///           contexto de enlace de datos en el elemento de control actual.
    /// </remarks>
    /// <param name="ElementoDeProducto"> 
    /// Sección de producto usada como contexto de enlace de datos.
    /// </param>
    /// <exception cref="ArgumentNullException">
    ///     El 'ElementoDeProducto' no puede ser nulo para
    ///     continuar con la inicialización de los componentes de la interfaz gráfica de usuario.
    /// </exception>
    public ProductIngredientExpanderContainer(SolbeLioProductSection ElementoDeProducto)
    {
        InitializeComponent();

        if (ElementoDeProducto is null)
            throw new ArgumentNullException(nameof(ElementoDeProducto),
                $"El argumento '{nameof(ElementoDeProducto)}' no puede ser nulo " +
                "para continuar con la inicialización de los componentes de la interfaz gráfica de usuario.");

        BindingContext = ElementoDeProducto;
    }

    #endregion

    #region Layout

    /// <summary>
    /// Crea la lista vertical de ingredientes de la sección de producto.
    /// </summary>
    private object LoadIngredientsLayout()
    {
        // Thickness(20, 0) sets 20 on the left and right and none on the top and bottom.
        var ingredientsLayout = new VerticalStackLayout
        {
            Spacing = 21d,
            Margin = new Thickness(20d, 0d)
        };

        // The typed lambda binding reads Ingredients from the BindingContext this layout inherits
        // from the view, so it must be attached after the constructor sets that context; it only
        // reads and never writes back.
        ingredientsLayout.SetBinding(BindableLayout.ItemsSourceProperty,
            static (SolbeLioProductSection section) => section.Ingredients);

        // BindableLayout builds one view per ingredient from the no-picture row template and gives each the
        // ingredient as its BindingContext.
        BindableLayout.SetItemTemplate(ingredientsLayout, CreateNoPicIngredientTemplate());

        return ingredientsLayout;
    }

    #endregion
}
