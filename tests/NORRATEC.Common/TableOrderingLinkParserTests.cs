/*
 * Tests that TableOrderingLinkParser turns a table-ordering link into a start-order model. A link
 * works whatever the case of its query names. Text that is not a link, or lacks or spoils a
 * required value, fails with an error that includes the link.
 */
using BusinessLogic.Interfaces.Models;
using NORRATEC.Common;

namespace Tests.NORRATEC.Common;

public class TableOrderingLinkParserTests
{
    private readonly TableOrderingLinkParser _parser = new();

    [Fact]
    public void A_link_gives_the_order_its_query_names_in_any_case()
    {
        // "LOCATIONNO" is in capitals and still read, so query names match without regard to case.
        var result = _parser.Parse("https://order.example/table?LOCATIONNO=12&orderTypeId=3&tableNo=7&isVirtualBrandOnlineMenu=true&onlineMenuId=5");

        Assert.True(result.IsSuccess);
        // The link's values 12, 3, 5, true and 7 fill the model, and the two values the link does
        // not give stay null.
        Assert.Equal(new TableOrderingStartOrderModel(12, 3, 5, true, null, null, 7), result.Data);
    }

    [Theory]
    [InlineData("table 7")]
    [InlineData("https://order.example/table?orderTypeId=3&tableNo=7")]
    [InlineData("https://order.example/table?locationNo=12&tableNo=7")]
    [InlineData("https://order.example/table?locationNo=12&orderTypeId=3&seatNo=A4")]
    [InlineData("https://order.example/table?locationNo=12&orderTypeId=3&isVirtualBrandOnlineMenu=maybe")]
    public void Text_that_is_no_link_or_lacks_or_spoils_a_value_fails_with_an_error(string link)
    {
        var result = _parser.Parse(link);

        Assert.True(result.IsFailure);
        Assert.Contains(link, result.Error!.Message);
    }
}
