/*
 * Names icons, with each member's Description attribute holding one character. From DownChevron =
 * 1 onward, the code points run consecutively from U+E800 in the Unicode private use area, so
 * member value n carries U+E7FF + n. For example, Search = 10 carries U+E809 and SearchMenu = 27
 * carries U+E81A.
 */
using System.ComponentModel;

namespace SolbeLio.Xamarin.Forms.CoreModule.Resources.Fonts
{
    public enum TaskIcon
    {
        /// <summary>
        /// Zero is the default of any enum, so an unset TaskIcon is NoIcon and carries the null
        /// character instead of a private-use one.
        /// </summary>
        [Description("\0")]
        NoIcon = 0,
        [Description("\uE800")]
        DownChevron = 1,
        [Description("\uE801")]
        LeftChevron = 2,
        [Description("\uE802")]
        BurgerMenu = 3,
        [Description("\uE803")]
        Clock = 4,
        [Description("\uE804")]
        Check01 = 5,
        [Description("\uE805")]
        Star = 6,
        [Description("\uE806")]
        Poi = 7,
        [Description("\uE807")]
        Call = 8,
        [Description("\uE808")]
        Remove = 9,
        [Description("\uE809")]
        Search = 10,
        [Description("\uE80A")]
        Removing = 11,
        [Description("\uE80B")]
        User = 12,
        [Description("\uE80C")]
        UpChevron = 13,
        [Description("\uE80D")]
        BackArrow = 14,
        [Description("\uE80E")]
        NextArrow = 15,
        [Description("\uE80F")]
        RightChevron = 16,
        [Description("\uE810")]
        Add = 17,
        [Description("\uE811")]
        Close = 18,
        [Description("\uE812")]
        Minus = 19,
        [Description("\uE813")]
        Lock = 20,
        [Description("\uE814")]
        Email = 21,
        [Description("\uE815")]
        Directions = 22,
        [Description("\uE816")]
        More = 23,
        [Description("\uE817")]
        SearchSml = 24,
        [Description("\uE818")]
        ExternalLink = 25,
        [Description("\uE819")]
        Account = 26,
        /// <summary>
        /// A member added after this one keeps the run only with value 28 and U+E81B.
        /// </summary>
        [Description("\uE81A")]
        SearchMenu = 27
    }
}
