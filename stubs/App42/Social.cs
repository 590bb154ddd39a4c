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
                // The callers read nothing from the answer.
                return null;
            });
        }
    }
}
