/*
 * Whether a source is a static image or a Lottie animation, numbered from 1.
 */
namespace SolbeLio.CoreModule.Enums;

public enum ImageLottieSourceType
{
    Image = 1,
    Lottie = 2
}
