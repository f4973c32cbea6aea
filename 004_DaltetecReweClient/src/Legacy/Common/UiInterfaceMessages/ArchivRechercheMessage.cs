using System.Collections.Generic;
using Daltetec.Rewe.Client.Legacy.Common.Helpers;

namespace Daltetec.Rewe.Client.Legacy.Common.UiInterfaceMessages
{
    /// <summary>
    /// Positional layout: 0 ArchivRechercheTyp, 1 Jahr, 2 MandantNummer, 3 Bezeichnung, 4
    /// Sachgebiete as object[], 5 DocumentId.
    /// </summary>
    public class ArchivRechercheMessage : BaseMessage
    {
        /// <summary>
        /// 1 – Sachgebietsrecherche
        /// 2 – Schlagwortrecherche
        /// </summary>
        public int ArchivRechercheTyp { get; set; }

        /// <summary>
        /// Mandanten-Recherche nach Jahr
        /// -1 – Recherche ohne Filterung
        /// </summary>
        public int Jahr { get; set; }

        /// <summary>
        /// Mandanten-Recherche nach Mandant-Id
        /// -1 – Recherche ohne Filterung
        /// </summary>
        public int MandantNummer { get; set; }

        /// <summary>
        /// Mandanten-Recherche nach Mandantenbezeichnung
        /// </summary>
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Sachgebietsrecherche:
        /// Id – Id
        /// SachgebietId - int
        /// Aktentyp - int
        /// SachgebietBezeichnung - string
        /// HasChildren - bool
        /// </summary>
        public List<object> Sachgebiete { get; set; }

        /// <summary>
        /// Mandanten-Recherche nach DocumentId
        /// </summary>
        public int DocumentId { get; set; }

        #region construct and destruct

        public ArchivRechercheMessage()
        {
            // Created here so GetVParam sends an empty array by default. Setting Sachgebiete to
            // null makes GetVParam throw.
            Sachgebiete = new List<object>();
        }

        #endregion

        public override int MessageType
        {
            get
            {
                return (int)AktenFuehrungMessageActions.ArchivRecherche;
            }
        }
        public override object GetVParam()
        {
            return new object[]
            {
                ArchivRechercheTyp,
                Jahr,
                MandantNummer,
                Bezeichnung,
                Sachgebiete.ToArray(),
                DocumentId
            };
        }
    }
}
