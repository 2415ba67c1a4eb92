/*
 * Ties the MAUI program base to this brand's App class and its IxdaDorModule container.
 */
using SolbeLio.Maui.CoreModule;

namespace LorbeBex.Maui;

public class MauiProgram : SolbeLioMauiProgramBase<App, IxdaDorModule>;
