namespace Tests.SolbeLio;
public class Smoke
{
    [Fact]
    public void Resolves()
    {
        using var app = new SolbeLioApp(_ => (404, "{}"));
        foreach (var t in new[] { typeof(global::SolbeLio.ProfileModule.ViewModels.LogInSignUpViewModel), typeof(global::SolbeLio.OrderingModule.ViewModels.OrderSummaryViewModel), typeof(global::SolbeLio.HomeModule.ViewModels.TableOrderingScannerViewModel), typeof(global::SolbeLio.RewardsModule.ViewModels.RewardsViewModel) })
        {
            try { app.Services.GetService(t); } catch (Exception e) { Assert.Fail(t.Name + ": " + e.Message); }
        }
    }
}
