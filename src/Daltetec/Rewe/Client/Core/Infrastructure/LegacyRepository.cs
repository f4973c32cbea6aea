using System;
using Daltetec.Framework.Shared.Core.BusinessEntities.Navigation;
using Daltetec.Rewe.Client.Legacy.Common;
using DRAVABEX.Data;
using Tampa.Kernel;

namespace Daltetec.Rewe.Client.Core.Infrastructure
{
    /// <summary>The legacy data of documents and users.</summary>
    public class LegacyRepository
    {
        /// <summary>The person id of the member of staff with this short name; 0 if there is none.</summary>
        public virtual int GetUserIdByName(string userName)
        {
            IAkteDbBo service = new AkteDbBo();
            using (var connection = service.CreateSqlConnection())
            using (var command = service.CreateSqlCommand("SELECT Ps_Id FROM Person_v4 WHERE Ps_Kurzname = @name", connection))
            {
                command.Parameters.AddWithValue("@name", userName);
                var id = command.ExecuteScalar();
                return id == null || id == DBNull.Value ? 0 : Convert.ToInt32(id);
            }
        }

        /// <summary>The document data of a document opened from its template with this context.</summary>
        public virtual DocumentData GetDocumentDataByDocumentTemplateId(ContextData contextData, string mandant, bool applyFrom)
        {
            return new DocumentData(contextData) { MandantorName = mandant };
        }

        public virtual DocumentData GetDocumentDataByDocumentTemplate(int documentTemplateId, ContextData contextData, string mandant)
        {
            contextData.DocVId = documentTemplateId;
            return new DocumentData(contextData) { MandantorName = mandant };
        }

        /// <summary>The document data of a document of the navigation.</summary>
        public virtual DocumentData GetDocumentData(DocumentPoco documentPoco, string userLogin, string mandant)
        {
            var template = documentPoco.DocumentTemplate;
            var contextData = new ContextData
            {
                AppId = template.ApplicationId.ToInteger(),
                AppName = template.DisplayName,
                DocVId = template.Id.ToInteger(),
                DocVKey = template.DocumentTemplateKey,
                Jahr = documentPoco.CalendarYear,
                MitId = GetUserIdByName(userLogin),
            };
            return new DocumentData(contextData) { MandantorName = mandant, DocumentName = documentPoco.DocumentName };
        }
    }
}
