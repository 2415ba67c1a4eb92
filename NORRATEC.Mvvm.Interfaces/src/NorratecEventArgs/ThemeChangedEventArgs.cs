using System;
using NORRATEC.Mvvm.Interfaces.Enums;

namespace NORRATEC.Mvvm.Interfaces.NorratecEventArgs
{
    /// <summary>
    /// Carries only the new theme. A handler that needs the previous theme must have kept it
    /// itself.
    /// </summary>
    public class ThemeChangedEventArgs : EventArgs
    {
        public Theme NewTheme { get; }

        /// <summary>
        /// This EventArg is used when the Theme changes
        /// </summary>
        public ThemeChangedEventArgs(Theme newTheme)
        {
            NewTheme = newTheme;
        }
    }
}
