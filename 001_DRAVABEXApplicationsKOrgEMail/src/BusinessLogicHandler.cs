/*
 * Derives default properties for mail objects after a store has fetched them, through two static
 * handlers that act only on the ResultsFetched event and leave every other event alone.
 * ApplicationClass subscribes both to the Outlook store's business-logic event, ProcessDefaults
 * first and ProcessAttachments second.
 */
using System;
using System.Data.SqlClient;
using DRAVABEX.Common.KOrg.TransferableObjectSystem;

namespace DRAVABEX.Applications.KOrg.EMail
{
	class BusinessLogicHandler
	{
		public static void ProcessAttachments(ObjectStoreResult resultSet, ObjectStore.ObjectStoreEvent ev)
		{
			if (ev == ObjectStore.ObjectStoreEvent.ResultsFetched)
			{
				foreach (TransferableObject t in resultSet)
				{
					var itm = t["MailItem"] as Outlook.MailItem;
					if (itm != null)
					{
						// Attachments is a 0/1 flag, not a count: three attachments give 1.
						t["Attachments"] = itm.Attachments.Count > 0 ? 1 : 0;
					}
					else if (t["MailItem"] is string)
					{
						// When MailItem holds a file path instead of an Outlook item, the count
						// comes only from an int AttachmentCountOverride, else 0. Any other
						// MailItem leaves Attachments unset.
						int attchmentCount = (t.Properties.ContainsKey("AttachmentCountOverride") && t["AttachmentCountOverride"] is int
							? (int)t["AttachmentCountOverride"] : 0);
						t["Attachments"] = (attchmentCount > 0 ? 1 : 0);
					}
				}
			}
		}

		public static void ProcessDefaults(ObjectStoreResult resultSet, ObjectStore.ObjectStoreEvent ev)
		{
			if (ev == ObjectStore.ObjectStoreEvent.ResultsFetched)
			{
				foreach (TransferableObject t in resultSet)
				{
					t["Keywords"] = t.GetPropertyString("Subject");

					//Use the year of the last received mail. If this fails, use the year of the last sent mail. If this fails, use
					//the current date
					if (t["Received"] != null && t["Received"].GetType() == typeof(DateTime))
					{
						t["Year"] = ((DateTime)t["Received"]).Year;
					}
					else if (t["Sent"] != null && t["Sent"].GetType() == typeof(DateTime))
					{
						t["Year"] = ((DateTime)t["Sent"]).Year;
					}
					else
					{
						t["Year"] = DateTime.Now.Year;
					}
				}
			}
		}
	}
}
