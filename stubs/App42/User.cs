// Stand-in for the App42 cloud SDK (ShepHertz): user accounts, login and logout.
using System;
using System.Security.Cryptography;
using System.Text;

namespace com.shephertz.app42.paas.sdk.csharp.user
{
    public class UserService
    {
        internal UserService()
        {
        }

        // Stores the user and starts a session for it, so the answer carries a session id.
        public void CreateUser(string name, string password, string email, App42CallBack cb)
        {
            // Users and sessions are read from and saved to App42Store in this process, with the
            // password hashed locally, whereas the App42 SDK sends each request to its cloud
            // service.
            App42Store.Run(cb, d =>
            {
                App42Store.RequireText(name, "userName");
                App42Store.RequireText(password, "password");
                if (d.Users.ContainsKey(name))
                {
                    throw new App42Exception(2001, 400, "The request parameters are invalid. Username '" + name + "' already exists.");
                }
                d.Users[name] = new UserRecord { PasswordHash = Hash(password), Email = email };
                return StartSession(d, name);
            });
        }

        public void Authenticate(string name, string password, App42CallBack cb)
        {
            App42Store.Run(cb, d =>
            {
                App42Store.RequireText(name, "userName");
                App42Store.RequireText(password, "password");
                UserRecord user;
                if (!d.Users.TryGetValue(name, out user) || user.PasswordHash != Hash(password))
                {
                    throw new App42Exception(2002, 404, "UserName/Password did not match. Authentication Failed.");
                }
                return StartSession(d, name);
            });
        }

        public void Logout(string sessionId, App42CallBack cb)
        {
            App42Store.Run(cb, d =>
            {
                SessionRecord session = App42Store.RequireSession(d, sessionId);
                d.Sessions.Remove(sessionId);
                App42Store.Save();
                return new App42Response(true, "User '" + session.UserName + "' logged out of session '" + sessionId + "'.");
            });
        }

        private static User StartSession(StoreData d, string name)
        {
            string sessionId = App42Store.NewId();
            d.Sessions[sessionId] = new SessionRecord { UserName = name };
            App42Store.Save();
            return new User(name, d.Users[name].Email, sessionId);
        }

        private static string Hash(string password)
        {
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(password)));
        }
    }

    public class User
    {
        private readonly string userName;
        private readonly string email;
        private readonly string sessionId;

        internal User(string userName, string email, string sessionId)
        {
            this.userName = userName;
            this.email = email;
            this.sessionId = sessionId;
        }

        public string GetUserName()
        {
            return userName;
        }

        public string GetEmail()
        {
            return email;
        }

        public string GetSessionId()
        {
            return sessionId;
        }
    }
}
