/*
 * Subject for ApplicationLifecycle values whose base constructor is given
 * ApplicationLifecycle.None as the starting value.
 */
using NORRATEC.Mvvm.Interfaces.Enums;
using MITAREL.Core.Abstractions.Subjects;

namespace NORRATEC.Mvvm.Subjects
{
    public class ApplicationLifecycleSubject : MitarelBehaviorSubject<ApplicationLifecycle>
    {
        #region Public Constructors
        public ApplicationLifecycleSubject() : base(ApplicationLifecycle.None)
        {
        }
        #endregion
    }
}
