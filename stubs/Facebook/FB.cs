// Stand-in for the Facebook SDK for Unity (Facebook.Unity), a sign-in service: plain. It signs in
// only the account that the host or a test names (FB.Account, or the FACEBOOK_USER setting as
// "id,name,email"); otherwise every login answers cancelled. Graph calls answer that account's
// profile (id, name, email).
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void FacebookDelegate<T>(T result);
    public enum HttpMethod { GET, POST, DELETE }

    public class AccessToken
    {
        public string UserId;
        public string TokenString;
        public static AccessToken CurrentAccessToken;
    }

    public interface ILoginResult
    {
        bool Cancelled { get; }
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult
    {
        IDictionary<string, object> ResultDictionary { get; }
    }

    class LoginResult : ILoginResult
    {
        public bool Cancelled { get; set; }
        public AccessToken AccessToken { get; set; }
    }

    class GraphResult : IGraphResult
    {
        public IDictionary<string, object> ResultDictionary { get; set; }
    }

    public static class FB
    {
        /// <summary>Stand-in API: the account that signs in, as { id, name, email }; null cancels.</summary>
        public static string[] Account = (Environment.GetEnvironmentVariable("FACEBOOK_USER") ?? "").Split(',') is string[] a && a.Length == 3 ? a : null;

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            if (!IsInitialized) throw new InvalidOperationException("FB.Init has not been called");
            AccessToken.CurrentAccessToken = Account == null ? null : new AccessToken { UserId = Account[0], TokenString = Guid.NewGuid().ToString("N") };
            callback(new LoginResult { Cancelled = Account == null, AccessToken = AccessToken.CurrentAccessToken });
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            if (!IsLoggedIn) throw new InvalidOperationException("not logged in");
            callback(new GraphResult { ResultDictionary = new Dictionary<string, object> { { "id", Account[0] }, { "name", Account[1] }, { "email", Account[2] } } });
        }
    }
}
