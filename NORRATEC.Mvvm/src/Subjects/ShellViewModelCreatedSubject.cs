/*
 * Subject that carries IShellViewModelBase instances and, unlike the lifecycle subject, passes no
 * starting value to its base.
 */
using NORRATEC.Mvvm.Interfaces;
using MITAREL.Core.Abstractions.Subjects;

namespace NORRATEC.Mvvm.Subjects
{
    public class ShellViewModelCreatedSubject : MitarelSubject<IShellViewModelBase>
    {
        #region Public Constructors

        public ShellViewModelCreatedSubject() : base()
        {
        }

        #endregion
    }
}
