using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DRAVABEX.Common.KOrg.TransferableObjectSystem
{
	/// <summary>
	/// Outlook as a store: objects of type "DRAVABEX_EMail" are mails given as Outlook mail items
	/// or as paths of mail files.
	/// </summary>
	public class OutlookStore : ObjectStore
	{
		private static OutlookStore _instance;
		private Outlook.Application _outlook;

		public static OutlookStore GetInstance()
		{
			return _instance ?? (_instance = new OutlookStore());
		}

		private Outlook.NameSpace Session
		{
			get { return (_outlook ?? (_outlook = new Outlook.ApplicationClass())).Session; }
		}

		/// <summary>
		/// One object per mail (an Outlook.MailItem or a file path). MailItem keeps what was given;
		/// a mail file's attachment count is AttachmentCountOverride.
		/// </summary>
		public override ObjectStoreResult QueryTransferableObjects(string type, ArrayList mails)
		{
			List<TransferableObject> objects = new List<TransferableObject>();
			foreach (object mail in mails)
			{
				string path = mail as string;
				Outlook.MailItem item = path != null ? GetOutlookItemFromFile(path) as Outlook.MailItem : mail as Outlook.MailItem;
				if (item == null)
				{
					GlobalLog.GetInstance().Warning("Not a mail: " + mail);
					continue;
				}
				TransferableObject t = new TransferableObject();
				t["MailItem"] = mail;
				t["ID"] = item.EntryID;
				t["Sender"] = item.SenderEmailAddress;
				t["Receiver"] = item.To;
				t["Subject"] = item.Subject;
				t["Body"] = item.Body;
				t["Received"] = Date(item.ReceivedTime);
				t["Sent"] = Date(item.SentOn);
				if (path != null)
				{
					t["AttachmentCountOverride"] = item.Attachments.Count;
					DisposeOutlookObject(item);
				}
				objects.Add(t);
			}
			return ResultsFetched(objects);
		}

		/// <summary>Outlook's dates: 1.1.4501 means none.</summary>
		private static object Date(DateTime date)
		{
			return date.Year == 4501 ? (object)null : date;
		}

		/// <summary>The address of the user logged on to Outlook.</summary>
		public string GetCurrentExchangeUser()
		{
			return Session.CurrentUser.Address;
		}

		/// <summary>The mail file opened as an Outlook item.</summary>
		public object GetOutlookItemFromFile(string path)
		{
			return Session.OpenSharedItem(path);
		}

		public void DisposeOutlookObject(object o)
		{
			if (o != null && Marshal.IsComObject(o))
			{
				Marshal.ReleaseComObject(o);
			}
		}
	}
}
