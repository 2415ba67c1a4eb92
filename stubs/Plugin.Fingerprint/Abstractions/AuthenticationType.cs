// Stand-in for Plugin.Fingerprint's AuthenticationType: the kind of biometric the device uses.
namespace Plugin.Fingerprint.Abstractions
{
    public enum AuthenticationType
    {
        None,
        Fingerprint,
        Face
    }
}
