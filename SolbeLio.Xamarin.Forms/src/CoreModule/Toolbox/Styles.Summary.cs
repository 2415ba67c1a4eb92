namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    /// <summary>
    /// Static declarations of standard library styles
    /// </summary>
    public abstract partial record Styles;
}
