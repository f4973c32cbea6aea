using System;
using System.Data.SqlClient;
using DRAVABEX.Common.KOrg.TransferableObjectSystem;

namespace DRAVABEX.Applications.KOrg.Postbuch
{
	/// <summary>An entry of the register of incoming and outgoing post (tPostbuch), with typed fields.</summary>
	public class Postbucheintrag
	{
		/// <summary>The entry is new (stored by an insert).</summary>
		public bool IsCreating { get; set; }

		public BoolField IsInbound { get; } = new BoolField();
		public BaseTypeField ShippingType { get; } = new BaseTypeField();
		public BaseTypeField ClientType { get; } = new BaseTypeField();
		public DateTimeField DateDocument { get; } = new DateTimeField();
		public DateTimeField DateSentReceived { get; } = new DateTimeField();
		public IntField Client { get; } = new IntField();
		public IntField ResponsibleClerk { get; } = new IntField();
		public IntField ResponsibleOffice { get; } = new IntField();
		public IntField AssessmentYear { get; } = new IntField();
		public StringField Memo { get; } = new StringField();

		/// <summary>The document template (tDocumentTemplate) of the entry.</summary>
		public int DocumentTemplate { get; private set; }

		/// <summary>Sets the document template from its id.</summary>
		public void SetDocumentTemplateReverse(int documentTemplateId)
		{
			DocumentTemplate = documentTemplateId;
		}

		/// <summary>Inserts a new entry, recorded by the clerk; an existing one is not stored again.</summary>
		internal void Save(int recordingClerk)
		{
			if (!IsCreating)
			{
				return;
			}
			using (SqlCommand command = DatabaseStore.Instance.PrepareSqlCommand())
			using (command.Connection)
			{
				command.CommandText = @"INSERT INTO tPostbuch (dlInbound, flDocumentTemplate, dlShippingType, dlClientType,
					dtDocument, dtSentReceived, flClient, flResponsibleClerk, flResponsibleOffice, dlAssessmentYear, dcMemo, flRecordingClerk)
					VALUES (@inbound, @template, @shipping, @clientType, @dateDocument, @dateSentReceived, @client, @clerk, @office,
					@year, @memo, @recordingClerk)";
				command.Parameters.AddWithValue("@inbound", IsInbound.BoolValue ? 1 : 0);
				command.Parameters.AddWithValue("@template", DocumentTemplate);
				command.Parameters.AddWithValue("@shipping", ShippingType.BaseTypeValue.ID);
				command.Parameters.AddWithValue("@clientType", ClientType.BaseTypeValue.ID);
				command.Parameters.AddWithValue("@dateDocument", DateDocument.DateTimeValue);
				command.Parameters.AddWithValue("@dateSentReceived", DateSentReceived.DateTimeValue);
				command.Parameters.AddWithValue("@client", Client.IntValue);
				command.Parameters.AddWithValue("@clerk", ResponsibleClerk.IntValue);
				command.Parameters.AddWithValue("@office", ResponsibleOffice.IntValue);
				command.Parameters.AddWithValue("@year", AssessmentYear.IntValue);
				command.Parameters.AddWithValue("@memo", (object)Memo.StringValue ?? DBNull.Value);
				command.Parameters.AddWithValue("@recordingClerk", recordingClerk);
				command.ExecuteNonQuery();
			}
			IsCreating = false;
		}

		public class BoolField { public bool BoolValue { get; set; } }
		public class IntField { public int IntValue { get; set; } }
		public class StringField { public string StringValue { get; set; } }
		public class DateTimeField { public DateTime DateTimeValue { get; set; } }
		public class BaseTypeField { public BaseType BaseTypeValue { get; } = new BaseType(); }

		/// <summary>A value of a base type list (shipping types, person types), by its id.</summary>
		public class BaseType { public int ID { get; set; } }
	}
}
