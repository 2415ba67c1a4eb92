using Tests.Jobs.Harness;

namespace Tests.Jobs.Orders;

public class OrderFeedbackTests(InstantOrdersSelmeTraApp app) : IClassFixture<InstantOrdersSelmeTraApp>
{
    [Fact]
    public async Task A_member_rates_their_finished_order_in_the_feedback_survey()
    {
        var phone = app.Phone;
        await app.MemberOnHomeAsync();
        await app.PlaceOrderAsync();
        // The store has finished the order; refreshing the home page finds it, and the survey follows.
        await phone.Tap("pull to refresh");
        Assert.Contains("Submit feedback", await phone.WaitFor("Rate your order"));
        await phone.Tap("empty_order_feedback_star");

        await phone.Tap("Submit feedback");
        await phone.WaitGone("Rate your order");
        await app.Api.WaitForOutputAsync(@"POST /api/v3/customerSurveys/surveyResponse -> 200");
    }
}
