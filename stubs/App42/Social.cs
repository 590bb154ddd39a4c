// Stand-in for the App42 cloud SDK (ShepHertz): linking a Facebook access token to a user.
namespace com.shephertz.app42.paas.sdk.csharp.social
{
    public class SocialService
    {
        // The keys are accepted for the caller's sake; the local store needs none.
        public SocialService(string apiKey, string secretKey)
        {
        }

        public void LinkUserFacebookAccount(string userName, string accessToken, string appId, string appSecret, App42CallBack cb)
        {
            App42Store.Run(cb, d =>
            {
                App42Store.RequireText(userName, "userName");
                App42Store.RequireText(accessToken, "accessToken");
                // The social service keeps its own links, by the name it is given.
                d.FacebookLinks[userName] = accessToken;
                App42Store.Save();
                return new Social(userName, accessToken);
            });
        }
    }

    public class Social
    {
        private readonly string userName;
        private readonly string facebookAccessToken;

        internal Social(string userName, string facebookAccessToken)
        {
            this.userName = userName;
            this.facebookAccessToken = facebookAccessToken;
        }

        public string GetUserName()
        {
            return userName;
        }

        public string GetFacebookAccessToken()
        {
            return facebookAccessToken;
        }
    }
}
