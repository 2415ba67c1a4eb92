/*
 * Checks that PageResolver maps view model types to popup or shell page types and creates popups
 * through its service container. It also checks that a lookup for an unmapped view model throws an
 * exception naming the type, and that mapping the same view model twice throws ArgumentException.
 */
using NORRATEC.Services.Maui;

namespace Tests.NORRATEC.Services.Maui;

public class PageResolverTests
{
    [Fact]
    public void Popup_mapping_creates_a_new_popup_of_the_mapped_type_through_the_container_each_time()
    {
        // The factory builds a new popup on every call.
        var container = new TestServiceContainer().Add(() => new TestPopup(new TestViewModel()));
        var resolver = new PageResolver(container);

        resolver.RegisterPopupMapping<TestPopup, TestViewModel>();
        var wrapper = resolver.GetPopupWrapper<TestViewModel>();

        Assert.Equal(typeof(TestPopup), wrapper.ReturnType);
        // Two different instances show that the wrapper asks the container on every CreatePopup
        // instead of reusing one popup.
        Assert.NotSame(wrapper.CreatePopup(), wrapper.CreatePopup());
    }

    [Fact]
    public void Shell_mapping_gives_the_page_type_of_the_view_model()
    {
        var resolver = new PageResolver(new TestServiceContainer());

        resolver.RegisterShellPageMapping<ShellTestPage, ShellTestViewModel>();

        Assert.Equal(typeof(ShellTestPage), resolver.ResolveShellPageType<ShellTestViewModel>());
    }

    [Fact]
    public void An_unmapped_view_model_throws_with_its_name()
    {
        var resolver = new PageResolver(new TestServiceContainer());
        resolver.RegisterPopupMapping<TestPopup, TestViewModel>();

        var popupError = Assert.Throws<Exception>(() => resolver.GetPopupWrapper<OtherViewModel>());
        Assert.Equal($"Map for {typeof(OtherViewModel).FullName} was not registered", popupError.Message);
        // TestViewModel has only a popup mapping, so a page lookup for it throws: popup mappings
        // do not serve page lookups.
        Assert.Throws<Exception>(() => resolver.ResolvePage<TestViewModel>());
        Assert.Throws<Exception>(() => resolver.ResolveShellPageType<ShellTestViewModel>());
    }

    [Fact]
    public void A_view_model_can_be_mapped_once()
    {
        var resolver = new PageResolver(new TestServiceContainer());
        resolver.RegisterPopupMapping<TestPopup, TestViewModel>();
        resolver.RegisterShellPageMapping<ShellTestPage, ShellTestViewModel>();

        Assert.Throws<ArgumentException>(() => resolver.RegisterPopupMapping<TestPopup, TestViewModel>());
        Assert.Throws<ArgumentException>(() => resolver.RegisterShellPageMapping<ShellTestPage, ShellTestViewModel>());
    }
}
