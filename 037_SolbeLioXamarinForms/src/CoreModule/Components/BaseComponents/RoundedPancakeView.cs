using Xamarin.Forms;

using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components.BaseComponents
{
    /// <summary>
    /// Class <see cref="RoundedPancakeView"/>.
    /// </summary>
    public class RoundedPancakeView : PancakeView
    {
        /// <inheritdoc />
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Half the height gives a pill shape, and it is recomputed on every height change. For
            // example, a view 40 units tall gets a corner radius of 20.
            if (propertyName == nameof(Height))
            {
                CornerRadius = new CornerRadius(Height / 2d);
            }
        }
    }
}
