/*
 * Keeps a Border pill-shaped: each time Height changes, the stroke shape is replaced by a rounded
 * rectangle with corner radius half the height, so 40 tall gives 20.
 */
using Microsoft.Maui.Controls.Shapes;

namespace SolbeLio.Maui.CoreModule.Components.BaseComponents
{
    /// <summary>
    /// Class <see cref="RoundedBorderView"/>.
    /// </summary>
    public class RoundedBorderView : Border
    {
        /// <inheritdoc />
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == nameof(Height))
            {
                StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(Height / 2d) };
            }
        }
    }
}
