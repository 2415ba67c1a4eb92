/*
 * Names a set of icons, each tagged with a one-character Description string that holds the text
 * tied to that member. Members take implicit integer values from zero in declaration order, so
 * NoIcon is the default value. Inserting a member in the middle shifts every later number, while
 * the Description strings stay with their names.
 */
using System.ComponentModel;

namespace SolbeLio.CoreModule.Resources.Fonts;

public enum TaskIcon
{
    [Description("\0")]
    NoIcon,

    [Description("\ue800")]
    DownChevron,

    [Description("\ue801")]
    LeftChevron,

    [Description("\ue802")]
    BurgerMenu,

    [Description("\ue803")]
    Clock,

    [Description("\ue804")]
    Check01,

    [Description("\ue805")]
    Star,

    [Description("\ue806")]
    Poi,

    [Description("\ue807")]
    Call,

    [Description("\ue808")]
    Remove,

    [Description("\ue809")]
    Search,

    [Description("\ue80a")]
    Removing,

    [Description("\ue80b")]
    User,

    [Description("\ue80c")]
    UpChevron,

    [Description("\ue80d")]
    BackArrow,

    [Description("\ue80e")]
    NextArrow,

    [Description("\ue80f")]
    RightChevron,

    [Description("\ue810")]
    Add,

    [Description("\ue811")]
    Close,

    [Description("\ue812")]
    Minus,

    [Description("\ue813")]
    Lock,

    [Description("\ue814")]
    Email,

    [Description("\ue815")]
    Directions,

    [Description("\ue816")]
    More,

    [Description("\ue817")]
    SearchSml,

    [Description("\ue818")]
    ExternalLink,

    [Description("\ue819")]
    Account,

    [Description("\ue81a")]
    SearchMenu
}
