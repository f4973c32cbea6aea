/*
 * Holds one scheduled task as a display model: plain properties for id, kind, executing employee,
 * start, repeat interval and change info, plus read-only properties that turn these into text for
 * columns ordered by the Display attributes. Lists of client ids and numbers live in private
 * fields reached through get/set methods. The SpecialProperties string carries kind-specific
 * settings, and its setter calls the virtual ClearSpecials and SetSpecials hooks so subclasses can
 * parse it into their own properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
    class Aufgabe
    {
        #region Fields

        /// <summary>
        /// The set methods store the caller's list object itself, not a copy, and the get methods
        /// return it, so changes made by either side are shared with this task.
        /// </summary>
        private List<int> _mandantIds;
        private List<int> _zugeordneteMandantIds;
        private string _specialProperties;

        private List<int> _mandantNrn;
        private List<int> _kanzleiNrn;

        /// <summary>
        /// The SpecialProperties assignment goes through the setter, so a subclass's ClearSpecials
        /// and SetSpecials overrides already run here, before the subclass constructor body.
        /// </summary>
        public Aufgabe()
        {
            SpecialProperties = String.Empty;
            _mandantIds = new List<int>();
            _zugeordneteMandantIds = new List<int>();
            _mandantNrn = new List<int>();
            _kanzleiNrn = new List<int>();
                        
        }

        #endregion

        #region Properties

        [Display(Order = -1)]
        public int Id { get; set; }

        [Display(Order = -1), Browsable(false)]
        public Enums.AufgabenArt Aufgabenart { get; set; }

        [Display(Name = "Aufgabenart", Order = 1)]
        public string AufgabenartDisplay { get; set; }

        [Display(Name = "Mandant/Kanzlei", Order = 2)]
        public virtual string MandantKanzleiNrn
        {
            get
            {
                // Formats the client and office number lists together; SetMandantNrn decides which
                // of the two lists a call fills.
                return Utils.ConvertMandantNrnToString(_mandantNrn, _kanzleiNrn);
            }
        }

        #region neue Ausführungsstell die Kurzname oder0 ID vom Mitarbeiter enthält

        [Display(Order = -1), Browsable(false)]
        public Mitarbeiter Login { get; set; }

        [Display(Name = "Ausführender Mitarbeiter", Order = 3)]
        public string LoginDisplay
        {
            get
            {
                return (this.Login != null ? this.Login.DisplayName : null);
            }
        }
        #endregion

        [Display(Order = 4), DisplayFormat(DataFormatString = "{0:G}")]
        public DateTime? Start { get; set; }

        [Display(Order = -1), Browsable(false)]
        public int RhythmusCount { get; set; }

        [Display(Order = -1), Browsable(false)]
        public Enums.Rhythmus Rhythmus { get; set; }

        [Display(Name = "Rhythmus", Order = 5)]
        public string RhythmusDisplay
        {
            get
            {
                // Dauerhaft shows only its name; any other unit shows count and unit, e.g.
                // RhythmusCount 15 with Minuten gives "alle 15 Minuten".
                return (Rhythmus == Enums.Rhythmus.Dauerhaft ? Rhythmus.ToString() : String.Format("alle {0} {1}", RhythmusCount, this.Rhythmus));
            }
        }

        [Display(Order = -1), Browsable(false)]
        public DateTime? ZeitfensterVon { get; set; }

        [Display(Order = -1), Browsable(false)]
        public DateTime? ZeitfensterBis { get; set; }

        [Display(Name = "zuletzt gestartet", Order = 6), DisplayFormat(DataFormatString = "{0:G}")]
        public DateTime? LetzterStart { get; set; }

        [Display(Name = "Fehler zuletzt protokolliert am", Order = 7)]
        public string LastErrorLog { get; set; }

        [Display(Order = -1), Browsable(false)]
        public Mitarbeiter Geaendert { get; set; }

        [Display(Name = "geändert von", Order = 8)]
        public string GeaendertDisplay
        {
            get
            {
                // Shown when no Geaendert is set or it has no display name.
                var anzeigename = "INSTALLATION";

                if (this.Geaendert != null && this.Geaendert.DisplayName != null)
                {
                    anzeigename = this.Geaendert.DisplayName;
                }

                return anzeigename;
            }
        }

        [Display(Name = "geändert am", Order = 9), DisplayFormat(DataFormatString = "{0:G}")]
        public DateTime GeaendertAm { get; set; }

        [Display(Order = -1), Browsable(false)]
        public string ProtokollSearchPattern { get; set; }

        [Display(Order = -1), Browsable(false)]
        public virtual string SpecialProperties
        {
            get
            {
                return _specialProperties;
            }
            set
            {
                // Clearing first stops values from the old string surviving when the new one lacks
                // their keys; the value is stored before SetSpecials because the overrides read it
                // back through this property.
                ClearSpecials();
                _specialProperties = value;
                SetSpecials();
            }
        }

        #endregion

        #region Getter / Setter

        public List<int> GetMandantIds()
        {
            return _mandantIds;
        }

        public void SetMandantIds(List<int> ids)
        {
            _mandantIds = ids;
        }

        /// <summary>
        /// isKanzleien selects the target: true replaces the office number list, false the client
        /// number list, and the other list keeps whatever it held.
        /// </summary>
        public void SetMandantNrn(List<int> nrn, Boolean isKanzleien)
        {
            if (isKanzleien)
            {
                _kanzleiNrn = nrn;                
            }
            else
            {
                _mandantNrn = nrn;
            }
        }

        public void SetZugeordneteMandantIds(List<int> ids)
        {
            _zugeordneteMandantIds = ids;
        }

        public List<int> GetZugeordneteMandantIds()
        {
            return _zugeordneteMandantIds;
        }
        #endregion

        #region SpecialProzessHandling

        /// <summary>
        /// Empty in the base class; subclasses override them to reset and then parse their own
        /// fields from SpecialProperties.
        /// </summary>
        protected internal virtual void ClearSpecials() { }

        protected internal virtual void SetSpecials() { }
        #endregion
    }
}
