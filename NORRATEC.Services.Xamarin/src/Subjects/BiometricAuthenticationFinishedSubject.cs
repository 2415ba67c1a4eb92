/*
 * A distinct subject type for FingerprintAuthenticationResult values, adding no members.
 */
using NORRATEC.Extensions.Subjects;
using Plugin.Fingerprint.Abstractions;

namespace NORRATEC.Services.Xamarin.Subjects
{
    public class BiometricAuthenticationFinishedSubject : NorratecSubject<FingerprintAuthenticationResult>
    {
    }
}
