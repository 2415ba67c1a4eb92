using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
}
