/*
 * Tests of MitarelInternetConnectionHelper. A hand-made connectivity subject feeds it network
 * states. A subclass counts how often the helper tells the user that the internet is missing.
 * HasInternet's answer depends on the last reported access. Its argument decides whether the user
 * is told when the access is missing.
 */
using MITAREL.Common.Abstractions.Enums;
using MITAREL.Common.Implementations;
using MITAREL.Common.Subjects;
using MITAREL.Core.Utilities;

namespace Tests.MITAREL.Common;

public class InternetConnectionHelperTests
{
    /// <summary>
    /// This subclass gives each test its own subject, and OnNext pushes network states through it.
    /// </summary>
    private sealed class TestConnectivitySubject : ConnectivityChangedSubject
    {
    }

    /// <summary>
    /// CountingHelper hooks OnLackOfInternetAsync, so a test can await whether the user was told.
    /// </summary>
    private sealed class CountingHelper(TestConnectivitySubject connectivity)
        : MitarelInternetConnectionHelper(new DeviceHelper(connectivity), new AsyncHelper())
    {
        /// <summary>
        /// The count starts at zero, so WaitAsync succeeds only after the helper has released it.
        /// </summary>
        public readonly SemaphoreSlim Notified = new(0);

        protected override Task OnLackOfInternetAsync()
        {
            Notified.Release();
            return Task.CompletedTask;
        }
    }

    [Theory]
    [InlineData(MitarelNetworkAccess.Internet, true)]
    [InlineData(MitarelNetworkAccess.Constrained, true)]
    [InlineData(MitarelNetworkAccess.Local, false)]
    [InlineData(MitarelNetworkAccess.None, false)]
    [InlineData(MitarelNetworkAccess.Unknown, false)]
    public void Answers_from_the_reported_network_access(MitarelNetworkAccess access, bool expected)
    {
        var connectivity = new TestConnectivitySubject();
        // The state is pushed before the helper exists, and the helper still answers from it.
        connectivity.OnNext(access);

        Assert.Equal(expected, new CountingHelper(connectivity).HasInternet(false));
    }

    [Fact]
    public async Task Tells_the_user_of_a_missing_connection_only_when_asked()
    {
        var connectivity = new TestConnectivitySubject();
        connectivity.OnNext(MitarelNetworkAccess.None);
        var helper = new CountingHelper(connectivity);

        helper.HasInternet(false);
        // The short wait returning false shows that no notice was given when the argument was
        // false.
        Assert.False(await helper.Notified.WaitAsync(TimeSpan.FromMilliseconds(200)));

        helper.HasInternet(true);
        Assert.True(await helper.Notified.WaitAsync(TimeSpan.FromSeconds(5)));

        connectivity.OnNext(MitarelNetworkAccess.Internet);
        Assert.True(helper.HasInternet(true));
        // With Internet reported again, even a true argument gives no notice.
        Assert.False(await helper.Notified.WaitAsync(TimeSpan.FromMilliseconds(200)));
    }
}
