/*
 * Holds optional setup read from XML, a Session and a SignInForm, each loaded from the first
 * element of that name under the node. Either property is null after Load if finding or loading it
 * threw.
 */
using System.Xml;

namespace Talrevan.SearchEngine.Core.Components
{
    public class Prepare
    {
        protected Session session;

        protected SignInForm signInForm;
        public Prepare()
        {
        }

        public Session Session
        {
            get
            {
                return this.session;
            }
        }

        public SignInForm SignInForm
        {
            get
            {
                return signInForm;
            }
        }
        public void Load(XmlNode node)
        {
            try
            {
                XmlNode sessionNode = (node as XmlElement).GetElementsByTagName("session")[0];
                // The object is assigned before its Load, but the catch resets it to null, so a
                // partly loaded Session is never kept.
                this.session = new Session();
                this.session.Load(sessionNode);
            }
            catch {this.session = null;}

            try
            {
                XmlNode signInFormNode = (node as XmlElement).GetElementsByTagName("signInForm")[0];
                this.signInForm = new SignInForm();
                this.signInForm.Load(signInFormNode);
            }
            catch { this.signInForm = null; }
        }
    }
}
