using NORRATEC.Interfaces.Models;
using MITAREL.Core.Abstractions.Subjects;

namespace NORRATEC.Services.Subjects
{
	/// <summary>
	/// Adds no behaviour to MitarelSubject. It only gives the BiometricAuthenticationResult stream its
	/// own type.
	/// </summary>
	public class BiometricAuthenticationFinishedSubject : MitarelSubject<BiometricAuthenticationResult>
	{
	}
}
