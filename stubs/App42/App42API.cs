// Stand-in for the App42 cloud SDK (ShepHertz): callback, service factory, log, response and exception.
using System;
using com.shephertz.app42.paas.sdk.csharp.session;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.user;

namespace com.shephertz.app42.paas.sdk.csharp
{
    public interface App42CallBack
    {
        void OnSuccess(object response);
        void OnException(Exception e);
    }

    public static class App42API
    {
        public static UserService BuildUserService()
        {
            return new UserService();
        }

        public static StorageService BuildStorageService()
        {
            return new StorageService();
        }

        public static SessionService BuildSessionService()
        {
            return new SessionService();
        }
    }

    public static class App42Log
    {
        public static void Console(string msg)
        {
            System.Console.WriteLine(msg);
        }
    }

    public class App42Response
    {
        private readonly bool success;
        private readonly string message;

        internal App42Response(bool success, string message)
        {
            this.success = success;
            this.message = message;
        }

        public override string ToString()
        {
            return "App42Response: success=" + (success ? "true" : "false") + ", message=" + message;
        }
    }

    public class App42Exception : Exception
    {
        private readonly int appErrorCode;
        private readonly int httpErrorCode;

        public App42Exception(int appErrorCode, int httpErrorCode, string message, Exception inner = null)
            : base(message, inner)
        {
            this.appErrorCode = appErrorCode;
            this.httpErrorCode = httpErrorCode;
        }

        public override string ToString()
        {
            string cause = InnerException == null ? "" : " (cause: " + InnerException.Message + ")";
            return "App42Exception: appErrorCode=" + appErrorCode + ", httpErrorCode=" + httpErrorCode
                + ", message=" + Message + cause;
        }
    }
}
