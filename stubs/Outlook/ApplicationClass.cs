// Stand-in for Outlook itself (the Outlook.Application COM server): its session, whose logged-on
// user's Exchange address is the setting "OutlookExchangeUser", and which opens mail files as
// mail items (see MailItemClass for the file format).
using System;
using System.Configuration;

namespace Outlook
{
    public class ApplicationClass : Application
    {
        public NameSpace Session
        {
            get { return new NameSpaceClass(); }
        }
    }

    public class NameSpaceClass : NameSpace
    {
        /// <summary>The logged-on user; none when the setting is empty.</summary>
        public Recipient CurrentUser
        {
            get
            {
                string address = ConfigurationManager.AppSettings["OutlookExchangeUser"];
                if (string.IsNullOrEmpty(address))
                {
                    throw new InvalidOperationException("Outlook: no user is logged on");
                }
                return new RecipientClass(address);
            }
        }

        public object OpenSharedItem(string Path)
        {
            return new MailItemClass(Path);
        }
    }

    public class RecipientClass : Recipient
    {
        public RecipientClass(string address)
        {
            Address = address;
        }

        public string Address { get; private set; }
    }
}
