using System;
using Daltetec.Framework.Client.Core.Infrastructure.ClientModelCachesInterfaces;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Framework.Shared.Core.BusinessEntities.Navigation;

namespace Microsoft.Practices.ServiceLocation
{
	/// <summary>
	/// ServiceLocatorExtension Methoden für den Client.Common.Legacy
	/// </summary>
	public static class DaltetecReweClientLegacyCommanExtensionMethods
	{
		/// <summary>
		/// Prueft die Zugriffsrechte für das aktuelle Document
		/// </summary>
		/// <param name="sl">This</param>
		/// <param name="principal"></param>
		/// <param name="requestedPermissions"></param>
		/// <returns>Zugriff erlaubt ?</returns>
		public static bool IsAccessAllowed(this IServiceLocator sl,
			IAccessControlPrincipal principal,
			AccessControlPermissions requestedPermissions)
		{

			// The check always uses the document registered in the service locator, not one passed
			// in. Its template supplies the key, application and id used below.
			var documentPoco = sl.GetInstance<Daltetec.Framework.Shared.Core.BusinessEntities.Navigation.DocumentPoco>();
			var documentTemplate = documentPoco.DocumentTemplate;
			var currentCompany = sl.GetInstance<INavigationCmc>().CurrentCompany;

			// Wenn die Firma die Anwender Person ist, dann keine Zugriffsrechte prüfen
			if (currentCompany.PersonId == Guid.Empty)
			{
				// An empty PersonId returns true before any lookup, so principal and
				// requestedPermissions are not looked at in this case.
				return true;
			}

			// Hier ist /Mandant/Mandantenübersicht/Mandantenübersicht Basis-DLK im Baum ausgewählt.
			// Das braucht nur ansichts und druckrechte.
			if (documentTemplate.DocumentTemplateKey == 100 && documentTemplate.ApplicationId.ToInteger() == 1000)
			{
				// Returns true for every requested permission here, without asking access control.
				return true;
			}

			var securableCategoryName = currentCompany.GetSecurableCategoryName();
			// Null takes the principal's slot, so the principal argument is not passed on.
			return sl.GetInstance<IAccessControlCmc>().IsAccessAllowed(null, requestedPermissions,
				securableCategoryName, currentCompany.PersonId, "Dokument", documentTemplate.Id);
		}
	}
}
