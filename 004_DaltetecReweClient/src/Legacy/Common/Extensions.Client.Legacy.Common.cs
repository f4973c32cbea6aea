/*
 * Extension methods that map send-to output types onto legacy print modes, fetch the native window
 * handle of a WPF visual, and stamp an opening time on document pocos. When stamping, the pocos
 * are persisted through the navigation cache unless the current company is a dummy company. The
 * methods share no state.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using Daltetec.Framework.Client.Core.Infrastructure.ClientModelCachesInterfaces;
using Daltetec.Framework.Shared.Core.BusinessEntities.Navigation;
using Daltetec.Rewe.Client.Legacy.Common.UiInterfaceMessages;

namespace Daltetec.Rewe.Client.Legacy.Common
{
	/// <summary>
	/// Set of extensions
	/// </summary>
	public static class Extensions
	{
		/// <summary>
		/// Converts <see cref="Daltetec.Rewe.Client.Core.Infrastructure.SendToOutputType"/> to <see cref="LegacyPrintMode"/>
		/// </summary>
		/// <param name="outputType">The source value</param>
		/// <returns>The converted value</returns>
		public static LegacyPrintMode ToLegacyPrintMode(this Daltetec.Rewe.Client.Core.Infrastructure.SendToOutputType outputType)
		{
			// Only these five output types have legacy counterparts; any other value maps to
			// Undefined.
			switch (outputType)
			{
				case Daltetec.Rewe.Client.Core.Infrastructure.SendToOutputType.Pdf:
					return LegacyPrintMode.Pdf;

				case Daltetec.Rewe.Client.Core.Infrastructure.SendToOutputType.Mail:
					return LegacyPrintMode.Mail;

				case Daltetec.Rewe.Client.Core.Infrastructure.SendToOutputType.Archive:
					return LegacyPrintMode.Archive;

				case Daltetec.Rewe.Client.Core.Infrastructure.SendToOutputType.AocDocs:
					return LegacyPrintMode.AocDocs;

				case Daltetec.Rewe.Client.Core.Infrastructure.SendToOutputType.ESignatur:
					return LegacyPrintMode.ESignatur;

				default:
					return LegacyPrintMode.Undefined;
			}
		}

		/// <summary>
		/// Extension um den Window Handle zu holen
		/// </summary>
		/// <param name="visual">Das Visual</param>
		/// <returns>Der Handle des Visual</returns>
		public static IntPtr GetHandle(this Visual visual)
		{
			// A null visual yields IntPtr.Zero instead of throwing.
			if (visual == null)
			{
				return IntPtr.Zero;
			}

			// Dispatcher.Invoke runs the lookup on the visual's own thread, so callers on other
			// threads get the handle too; the presentation source is cast to HwndSource.
			return visual.Dispatcher.Invoke(() => ((HwndSource)PresentationSource.FromVisual(visual)).Handle);
		}

		/// <summary>
		/// Updated OpenedAt for all DocumentPococ with same IdDocumentInfo.
		/// </summary>
		/// <param name="documentPoco"></param>
		/// <param name="navigationCmc"></param>
		public static void UpdateOpenedAt(this DocumentPoco documentPoco, INavigationCmc navigationCmc)
		{
			// Documents flagged as not in navigation are left unchanged.
			if (!documentPoco.DocumentNotInNavigation)
			{
				// One timestamp is taken up front so every related poco receives the same
				// OpenedAt.
				DateTime openedAt = DateTime.Now;
				if (documentPoco.IdDocumentInfo != Guid.Empty)
				{
					// A non-empty IdDocumentInfo selects every navigation document sharing it,
					// each cast to DocumentPoco.
					var allRelatedDocPocos = navigationCmc.FindAllDocuments(d => ((DocumentPoco) d).IdDocumentInfo == documentPoco.IdDocumentInfo);
					allRelatedDocPocos.Cast<DocumentPoco>().AllExecute(dp =>
					{
						dp.OpenedAt = openedAt;
						// For a dummy company only the in-memory value changes; nothing is
						// persisted.
						if (!navigationCmc.CurrentCompany.IsDummyCompany)
						{
							navigationCmc.PersistDocumentPoco(dp.Parent, dp, PersistAction.Update);
						}
					}
					);
				}
				else
				{
					// With an empty IdDocumentInfo only this poco is stamped.
					documentPoco.OpenedAt = openedAt;
					if (!navigationCmc.CurrentCompany.IsDummyCompany)
					{
						navigationCmc.PersistDocumentPoco(documentPoco.Parent, documentPoco, PersistAction.Update);
					}
				}
			}
		}
	}
}
