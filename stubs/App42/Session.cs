// Stand-in for the App42 cloud SDK (ShepHertz): named string attributes on a login session.
using System.Collections.Generic;

namespace com.shephertz.app42.paas.sdk.csharp.session
{
    public class SessionService
    {
        internal SessionService()
        {
        }

        public void GetAttribute(string sessionId, string name, App42CallBack cb)
        {
            App42Store.Run(cb, d =>
            {
                SessionRecord session = App42Store.RequireSession(d, sessionId);
                App42Store.RequireText(name, "attributeName");
                string value;
                if (!session.Attributes.TryGetValue(name, out value))
                {
                    throw new App42Exception(2202, 404, "Attribute '" + name + "' does not exist in session '" + sessionId + "'.");
                }
                return new Session(sessionId, name, value);
            });
        }

        public void SetAttribute(string sessionId, string name, string value, App42CallBack cb)
        {
            App42Store.Run(cb, d =>
            {
                SessionRecord session = App42Store.RequireSession(d, sessionId);
                App42Store.RequireText(name, "attributeName");
                App42Store.RequireText(value, "attributeValue");
                session.Attributes[name] = value;
                App42Store.Save();
                return new Session(sessionId, name, value);
            });
        }
    }

    public class Session
    {
        private readonly string sessionId;
        private readonly List<Attribute> attributes = new List<Attribute>();

        internal Session(string sessionId, string name, string value)
        {
            this.sessionId = sessionId;
            attributes.Add(new Attribute(name, value));
        }

        public string GetSessionId()
        {
            return sessionId;
        }

        public IList<Attribute> GetAttributeList()
        {
            return attributes;
        }

        public class Attribute
        {
            private readonly string name;
            private readonly string value;

            internal Attribute(string name, string value)
            {
                this.name = name;
                this.value = value;
            }

            public string GetName()
            {
                return name;
            }

            public string GetValue()
            {
                return value;
            }
        }
    }
}
