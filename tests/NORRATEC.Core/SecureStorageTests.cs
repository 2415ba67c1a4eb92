/*
 * Tests of AuthManager and the serialization helpers of SecureStorageBase over a dictionary-backed
 * storage. A saved user is read back by a new AuthManager as its own concrete type with its
 * tokens. Clearing tokens keeps the user, and clearing the user empties the storage. Values
 * replaced through ReplaceSerializedAsync overwrite old ones, and missing keys read as the type's
 * default.
 */
using ApiService.Core.Authentication;
using ApiService.Core.Authentication.Enums;
using ApiService.Core.Authentication.Users;
using ApiService.DTO.Enums;
using NORRATEC.Core.Auth;

namespace Tests.NORRATEC.Core;

/// <summary>
/// AuthManager over a SecureStorageBase kept in memory, as the phone's secure storage keeps strings.
/// </summary>
public class SecureStorageTests
{
    private sealed class MemoryStorage : SecureStorageBase
    {
        /// <summary>
        /// Values is public so a test can check that every key is gone.
        /// </summary>
        public Dictionary<string, string> Values { get; } = new();
        /// <summary>
        /// A missing key returns null.
        /// </summary>
        public override Task<string> GetAsync(string key) => Task.FromResult(Values.GetValueOrDefault(key)!);
        public override Task SetAsync(string key, string value) { Values[key] = value; return Task.CompletedTask; }
        public override bool Remove(string key) => Values.Remove(key);
        public override void RemoveAll() => Values.Clear();
    }

    [Fact]
    public async Task The_logged_user_comes_back_as_its_own_type_with_its_tokens()
    {
        var storage = new MemoryStorage();
        var authManager = new AuthManager(storage);
        var refresh = Guid.NewGuid();

        await authManager.SaveLoggedUserAsync(new TaskMember("ann@example.com", "secret", MemberLoginType.EmailBasedLogin, 3), new AuthData("token", refresh));

        // A new AuthManager over the same storage returns a TaskMember, so the user's type is
        // stored with its data and not kept in the manager.
        var user = Assert.IsType<TaskMember>(await new AuthManager(storage).GetLoggedUserAsync());
        Assert.Equal(("ann@example.com", "secret", MemberLoginType.EmailBasedLogin, 3), (user.Login, user.Password, user.LoginType, user.CountryId));
        Assert.Equal(new AuthData("token", refresh), await authManager.GetAuthDataAsync());

        // Saving an AppleUser replaces the earlier member, and the stored user type follows.
        await authManager.SaveLoggedUserAsync(new AppleUser("apple-id", "ann@example.com"), new AuthData("other", refresh));
        Assert.Equal("apple-id", Assert.IsType<AppleUser>(await authManager.GetLoggedUserAsync()).AppleUserId);
        Assert.Equal(UserType.AppleUser, await authManager.GetLoggedUserTypeAsync());
    }

    [Fact]
    public async Task Clearing_tokens_keeps_the_user_and_clearing_the_user_leaves_nothing()
    {
        var storage = new MemoryStorage();
        var authManager = new AuthManager(storage);
        await authManager.SaveLoggedUserAsync(new AppleUser("apple-id", "ann@example.com"), new AuthData("token", Guid.NewGuid()));

        // Only the tokens are cleared: the access token reads null, the refresh token reads
        // Guid.Empty and the user remains.
        authManager.ClearLoggedUserTokens();
        Assert.NotNull(await authManager.GetLoggedUserAsync());
        Assert.Null(await authManager.GetAccessTokenAsync());
        Assert.Equal(Guid.Empty, await authManager.GetRefreshTokenAsync());

        authManager.ClearLoggedUser();
        // Clearing the user removes every key. Asking for the user type with nothing stored throws
        // InvalidOperationException.
        Assert.Empty(storage.Values);
        Assert.Null(await authManager.GetLoggedUserAsync());
        await Assert.ThrowsAsync<InvalidOperationException>(authManager.GetLoggedUserTypeAsync);
    }

    [Fact]
    public async Task Replace_writes_over_an_existing_value_and_missing_values_read_as_default()
    {
        var storage = new MemoryStorage();

        await storage.SetSerializedAsync("numbers", new List<int> { 1 });
        // The second write replaces [1] with [2, 3] instead of adding to it.
        await storage.ReplaceSerializedAsync("numbers", new List<int> { 2, 3 });

        Assert.Equal([2, 3], await storage.GetDeserializedAsync<List<int>>("numbers"));
        Assert.Null(await storage.GetDeserializedAsync<List<int>>("missing"));
        // A missing key gives null for a reference type and 0 for an int.
        Assert.Equal(0, await storage.GetDeserializedAsync<int>("missing"));
    }
}
