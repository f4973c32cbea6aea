namespace Interop.srvBuSchiene {
    using System.Runtime.InteropServices;
    

    #pragma warning disable 108
    
    
    /// <summary>
    ///SinkHelper for source interface FiBBuSchieneClass.
    ///THIS IS AN AUTO-GENERATED FILE. Modifications to this file may
    ///result in incorrect behavior, and will be lost if
    ///the contents of this file are regenerated.
    ///</summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class __FiBBuSchieneClass_SinkHelper : Interop.srvBuSchiene.__FiBBuSchieneClass {

        /// <summary>
        ///Simple handler delegate for Entladen.
        ///</summary>
        public __FiBBuSchieneClass_EntladenEventHandler m_EntladenDelegate;

        /// <summary>
        ///Simple handler delegate for Update.
        ///</summary>
        public __FiBBuSchieneClass_UpdateEventHandler m_UpdateDelegate;

        /// <summary>
        ///Simple handler delegate for Eigenschaften.
        ///</summary>
        public __FiBBuSchieneClass_EigenschaftenEventHandler m_EigenschaftenDelegate;

        /// <summary>
        ///Simple handler delegate for WGUpdate.
        ///</summary>
        public __FiBBuSchieneClass_WGUpdateEventHandler m_WGUpdateDelegate;

        /// <summary>
        ///Simple handler delegate for SetFocusDok.
        ///</summary>
        public __FiBBuSchieneClass_SetFocusDokEventHandler m_SetFocusDokDelegate;

        /// <summary>
        ///Simple handler delegate for WGEntladen.
        ///</summary>
        public __FiBBuSchieneClass_WGEntladenEventHandler m_WGEntladenDelegate;

        /// <summary>
        ///Simple handler delegate for evShowBelegDokumentIcon.
        ///</summary>
        public __FiBBuSchieneClass_evShowBelegDokumentIconEventHandler m_evShowBelegDokumentIconDelegate;

        /// <summary>
        ///Simple handler delegate for evDokumentVerweis.
        ///</summary>
        public __FiBBuSchieneClass_evDokumentVerweisEventHandler m_evDokumentVerweisDelegate;

        /// <summary>
        ///Simple handler delegate for evLastAutoArchivNr.
        ///</summary>
        public __FiBBuSchieneClass_evLastAutoArchivNrEventHandler m_evLastAutoArchivNrDelegate;

        /// <summary>
        ///Simple handler delegate for evRefreshAll.
        ///</summary>
        public __FiBBuSchieneClass_evRefreshAllEventHandler m_evRefreshAllDelegate;

        /// <summary>
        ///Simple handler delegate for evUpdateNotes.
        ///</summary>
        public __FiBBuSchieneClass_evUpdateNotesEventHandler m_evUpdateNotesDelegate;

        /// <summary>
        ///Simple handler delegate for EinzelfeldpflegeStart.
        ///</summary>
        public __FiBBuSchieneClass_EinzelfeldpflegeStartEventHandler m_EinzelfeldpflegeStartDelegate;

        /// <summary>
        ///Simple handler delegate for EinzelfeldpflegeEnde.
        ///</summary>
        public __FiBBuSchieneClass_EinzelfeldpflegeEndeEventHandler m_EinzelfeldpflegeEndeDelegate;

        /// <summary>
        ///Simple handler delegate for BankBuchungStorno.
        ///</summary>
        public __FiBBuSchieneClass_BankBuchungStornoEventHandler m_BankBuchungStornoDelegate;

        /// <summary>
        ///Simple handler delegate for AufteilungBuchung.
        ///</summary>
        public __FiBBuSchieneClass_AufteilungBuchungEventHandler m_AufteilungBuchungDelegate;

        /// <summary>
        ///Simple handler delegate for evChangeInputField.
        ///</summary>
        public __FiBBuSchieneClass_evChangeInputFieldEventHandler m_evChangeInputFieldDelegate;

        /// <summary>
        ///Simple handler delegate for evChangeInfoField.
        ///</summary>
        public __FiBBuSchieneClass_evChangeInfoFieldEventHandler m_evChangeInfoFieldDelegate;

        /// <summary>
        ///Simple handler delegate for evChangeProperty.
        ///</summary>
        public __FiBBuSchieneClass_evChangePropertyEventHandler m_evChangePropertyDelegate;

        /// <summary>
        ///Simple handler delegate for evBeforeSaveEntry.
        ///</summary>
        public __FiBBuSchieneClass_evBeforeSaveEntryEventHandler m_evBeforeSaveEntryDelegate;

        /// <summary>
        ///Simple handler delegate for evAfterSaveEntry.
        ///</summary>
        public __FiBBuSchieneClass_evAfterSaveEntryEventHandler m_evAfterSaveEntryDelegate;

        /// <summary>
        ///Simple handler delegate for evCostCentreEntry.
        ///</summary>
        public __FiBBuSchieneClass_evCostCentreEntryEventHandler m_evCostCentreEntryDelegate;

        /// <summary>
        ///Simple handler delegate for evDeleteEntry.
        ///</summary>
        public __FiBBuSchieneClass_evDeleteEntryEventHandler m_evDeleteEntryDelegate;

        /// <summary>
        ///Simple handler delegate for evEditEntry.
        ///</summary>
        public __FiBBuSchieneClass_evEditEntryEventHandler m_evEditEntryDelegate;

        /// <summary>
        ///Simple handler delegate for evChangeKonto.
        ///</summary>
        public __FiBBuSchieneClass_evChangeKontoEventHandler m_evChangeKontoDelegate;

        /// <summary>
        ///Simple handler delegate for evEntrySaved.
        ///</summary>
        public __FiBBuSchieneClass_evEntrySavedEventHandler m_evEntrySavedDelegate;

        /// <summary>
        ///Simple handler delegate for evEntryReady.
        ///</summary>
        public __FiBBuSchieneClass_evEntryReadyEventHandler m_evEntryReadyDelegate;

        /// <summary>
        ///Simple handler delegate for evGotFocus.
        ///</summary>
        public __FiBBuSchieneClass_evGotFocusEventHandler m_evGotFocusDelegate;

        /// <summary>
        ///Simple handler delegate for evLostFocus.
        ///</summary>
        public __FiBBuSchieneClass_evLostFocusEventHandler m_evLostFocusDelegate;

        /// <summary>
        ///Simple handler delegate for evSplitEntryBegin.
        ///</summary>
        public __FiBBuSchieneClass_evSplitEntryBeginEventHandler m_evSplitEntryBeginDelegate;

        /// <summary>
        ///Simple handler delegate for evSplitEntryEnd.
        ///</summary>
        public __FiBBuSchieneClass_evSplitEntryEndEventHandler m_evSplitEntryEndDelegate;

        /// <summary>
        ///Simple handler delegate for evEinzelfeldMonateStart.
        ///</summary>
        public __FiBBuSchieneClass_evEinzelfeldMonateStartEventHandler m_evEinzelfeldMonateStartDelegate;

        /// <summary>
        ///Event cookie variable.
        ///</summary>
        public int m_dwCookie;

        /// <summary>
        ///Constructor.
        ///</summary>
        internal __FiBBuSchieneClass_SinkHelper() {
            // The class is sealed and exposes no class interface, so COM callers reach it only
            // through the source interface it implements, and the internal constructor lets only
            // this assembly create it. A cookie of 0 marks a sink whose cookie has not yet been
            // assigned, and this class never sets it to anything else.
            this.m_dwCookie = 0;
            // Every event starts with no handler, so each forwarding method below does nothing
            // until a delegate is assigned to its public field.
            this.m_EntladenDelegate = null;
            this.m_UpdateDelegate = null;
            this.m_EigenschaftenDelegate = null;
            this.m_WGUpdateDelegate = null;
            this.m_SetFocusDokDelegate = null;
            this.m_WGEntladenDelegate = null;
            this.m_evShowBelegDokumentIconDelegate = null;
            this.m_evDokumentVerweisDelegate = null;
            this.m_evLastAutoArchivNrDelegate = null;
            this.m_evRefreshAllDelegate = null;
            this.m_evUpdateNotesDelegate = null;
            this.m_EinzelfeldpflegeStartDelegate = null;
            this.m_EinzelfeldpflegeEndeDelegate = null;
            this.m_BankBuchungStornoDelegate = null;
            this.m_AufteilungBuchungDelegate = null;
            this.m_evChangeInputFieldDelegate = null;
            this.m_evChangeInfoFieldDelegate = null;
            this.m_evChangePropertyDelegate = null;
            this.m_evBeforeSaveEntryDelegate = null;
            this.m_evAfterSaveEntryDelegate = null;
            this.m_evCostCentreEntryDelegate = null;
            this.m_evDeleteEntryDelegate = null;
            this.m_evEditEntryDelegate = null;
            this.m_evChangeKontoDelegate = null;
            this.m_evEntrySavedDelegate = null;
            this.m_evEntryReadyDelegate = null;
            this.m_evGotFocusDelegate = null;
            this.m_evLostFocusDelegate = null;
            this.m_evSplitEntryBeginDelegate = null;
            this.m_evSplitEntryEndDelegate = null;
            this.m_evEinzelfeldMonateStartDelegate = null;
        }

        /// <summary>
        ///Default event handler calling all registered delegates for Entladen.
        ///</summary>
        public void Entladen() {
            // Skipping a null delegate is what makes an unregistered event a no-op. Invoking a
            // null delegate would throw a NullReferenceException, and an exception escaping a
            // method called through COM reaches the event source as a failing HRESULT instead of a
            // normal return.
            if ((this.m_EntladenDelegate != null)) {
                // A field may hold a combined delegate. Its handlers then run one after another,
                // in the order they were added, before this call returns to the source.
                this.m_EntladenDelegate();
            }
        }

        /// <summary>
        ///NoPIA default event handler calling all registered delegates for Update.
        ///</summary>
        public void Update(ref int[] aList, object obj, int wgHelp) {
            if ((this.m_UpdateDelegate != null)) {
                // Because the array is passed by reference, a handler may replace the whole array,
                // not only edit its elements, and the caller then receives the new array. With
                // combined handlers, each sees the array the previous one left.
                this.m_UpdateDelegate(ref aList, obj, wgHelp);
            }
        }

        /// <summary>
        ///Default event handler calling all registered delegates for Eigenschaften.
        ///</summary>
        public void Eigenschaften(object obj) {
            if ((this.m_EigenschaftenDelegate != null)) {
                // Unlike most events here, obj is passed by value, so a handler cannot replace it
                // for the caller.
                this.m_EigenschaftenDelegate(obj);
            }
        }

        /// <summary>
        ///Default event handler calling all registered delegates for WGUpdate.
        ///</summary>
        public void WGUpdate(int wgHelp, int hintergrundplus) {
            if ((this.m_WGUpdateDelegate != null)) {
                // Both numbers are passed by value, so a handler's changes to them stay local.
                this.m_WGUpdateDelegate(wgHelp, hintergrundplus);
            }
        }

        /// <summary>
        ///Default event handler calling all registered delegates for SetFocusDok.
        ///</summary>
        public void SetFocusDok() {
            if ((this.m_SetFocusDokDelegate != null)) {
                this.m_SetFocusDokDelegate();
            }
        }

        /// <summary>
        ///Default event handler calling all registered delegates for WGEntladen.
        ///</summary>
        public void WGEntladen() {
            if ((this.m_WGEntladenDelegate != null)) {
                this.m_WGEntladenDelegate();
            }
        }

        /// <summary>
        ///NoPIA default event handler calling all registered delegates for evShowBelegDokumentIcon.
        ///</summary>
        public void evShowBelegDokumentIcon([MarshalAs(UnmanagedType.VariantBool)] bool visible) {
            // The flag arrives as a VARIANT_BOOL, where true is -1 with all bits set and false is
            // 0.
            if ((this.m_evShowBelegDokumentIconDelegate != null)) {
                this.m_evShowBelegDokumentIconDelegate(visible);
            }
        }

        /// <summary>
        ///Default event handler calling all registered delegates for evDokumentVerweis.
        ///</summary>
        public void evDokumentVerweis(int Archivnr) {
            if ((this.m_evDokumentVerweisDelegate != null)) {
                // Archivnr is passed by value, so changing it in a handler has no effect on the
                // source.
                this.m_evDokumentVerweisDelegate(Archivnr);
            }
        }

        /// <summary>
        ///Default event handler calling all registered delegates for evLastAutoArchivNr.
        ///</summary>
        public void evLastAutoArchivNr(string Archivierungsschlüssel) {
            if ((this.m_evLastAutoArchivNrDelegate != null)) {
                this.m_evLastAutoArchivNrDelegate(Archivierungsschlüssel);
            }
        }

        /// <summary>
        ///Default event handler calling all registered delegates for evRefreshAll.
        ///</summary>
        public void evRefreshAll() {
            if ((this.m_evRefreshAllDelegate != null)) {
                this.m_evRefreshAllDelegate();
            }
        }

        /// <summary>
        ///Default event handler calling all registered delegates for evUpdateNotes.
        ///</summary>
        public void evUpdateNotes(int eintragNr, bool nurAnzeigen) {
            if ((this.m_evUpdateNotesDelegate != null)) {
                // Both arguments are passed by value, so a handler's changes to them stay local.
                this.m_evUpdateNotesDelegate(eintragNr, nurAnzeigen);
            }
        }

        /// <summary>
        ///NoPIA default event handler calling all registered delegates for EinzelfeldpflegeStart.
        ///</summary>
        public void EinzelfeldpflegeStart(ref int[] aList) {
            if ((this.m_EinzelfeldpflegeStartDelegate != null)) {
                // A handler may replace aList with another array, and the source then reads the
                // replacement.
                this.m_EinzelfeldpflegeStartDelegate(ref aList);
            }
        }

        /// <summary>
        ///Default event handler calling all registered delegates for EinzelfeldpflegeEnde.
        ///</summary>
        public void EinzelfeldpflegeEnde() {
            if ((this.m_EinzelfeldpflegeEndeDelegate != null)) {
                this.m_EinzelfeldpflegeEndeDelegate();
            }
        }

        /// <summary>
        ///NoPIA default event handler calling all registered delegates for BankBuchungStorno.
        ///</summary>
        public void BankBuchungStorno(ref int buchungnr, ref int selNr) {
            if ((this.m_BankBuchungStornoDelegate != null)) {
                // Both numbers are passed by reference, so whatever the last handler writes into
                // buchungnr or selNr is what the source gets back.
                this.m_BankBuchungStornoDelegate(ref buchungnr, ref selNr);
            }
        }

        /// <summary>
        ///Default event handler calling all registered delegates for AufteilungBuchung.
        ///</summary>
        public void AufteilungBuchung(ref int selNr) {
            if ((this.m_AufteilungBuchungDelegate != null)) {
                // A handler can change selNr, and the source receives the changed number.
                this.m_AufteilungBuchungDelegate(ref selNr);
            }
        }

        /// <summary>
        ///Default event handler calling all registered delegates for evChangeInputField.
        ///</summary>
        public void evChangeInputField(ref geBumaInputField inputField, ref string newValue) {
            if ((this.m_evChangeInputFieldDelegate != null)) {
                // A handler can rewrite newValue and even inputField. The source receives both
                // values as the last handler leaves them.
                this.m_evChangeInputFieldDelegate(ref inputField, ref newValue);
            }
        }

        /// <summary>
        ///Default event handler calling all registered delegates for evChangeInfoField.
        ///</summary>
        public void evChangeInfoField(ref geBumaInfoField infoField, ref string New, ref string old) {
            if ((this.m_evChangeInfoFieldDelegate != null)) {
                // Both the new and the old text are passed by reference, so a handler can alter
                // either before control returns to the source.
                this.m_evChangeInfoFieldDelegate(ref infoField, ref New, ref old);
            }
        }

        /// <summary>
        ///Default event handler calling all registered delegates for evChangeProperty.
        ///</summary>
        public void evChangeProperty(ref geBumaPropertyField thisProperty, ref string newValue) {
            if ((this.m_evChangePropertyDelegate != null)) {
                // A handler can change thisProperty or newValue, and the source receives them as
                // the last handler leaves them.
                this.m_evChangePropertyDelegate(ref thisProperty, ref newValue);
            }
        }

        /// <summary>
        ///NoPIA default event handler calling all registered delegates for evBeforeSaveEntry.
        ///</summary>
        public void evBeforeSaveEntry(ref string[] aList, ref bool cancel) {
            if ((this.m_evBeforeSaveEntryDelegate != null)) {
                // The source receives whatever value of cancel the last handler leaves. With
                // several handlers combined, a later one can overwrite an earlier one's true. With
                // no handler, cancel returns exactly as it came in.
                this.m_evBeforeSaveEntryDelegate(ref aList, ref cancel);
            }
        }

        /// <summary>
        ///Default event handler calling all registered delegates for evAfterSaveEntry.
        ///</summary>
        public void evAfterSaveEntry(ref int selNr) {
            if ((this.m_evAfterSaveEntryDelegate != null)) {
                // A handler can change selNr, and the source receives the changed number.
                this.m_evAfterSaveEntryDelegate(ref selNr);
            }
        }

        /// <summary>
        ///NoPIA default event handler calling all registered delegates for evCostCentreEntry.
        ///</summary>
        public void evCostCentreEntry(ref string[] aList) {
            if ((this.m_evCostCentreEntryDelegate != null)) {
                // A handler may replace aList with another array, and the source then reads the
                // replacement.
                this.m_evCostCentreEntryDelegate(ref aList);
            }
        }

        /// <summary>
        ///Default event handler calling all registered delegates for evDeleteEntry.
        ///</summary>
        public void evDeleteEntry(ref int selNr) {
            if ((this.m_evDeleteEntryDelegate != null)) {
                // A handler can change selNr, and the source receives the changed number.
                this.m_evDeleteEntryDelegate(ref selNr);
            }
        }

        /// <summary>
        ///Default event handler calling all registered delegates for evEditEntry.
        ///</summary>
        public void evEditEntry(ref int selNr) {
            if ((this.m_evEditEntryDelegate != null)) {
                // A handler can change selNr, and the source receives the changed number.
                this.m_evEditEntryDelegate(ref selNr);
            }
        }

        /// <summary>
        ///NoPIA default event handler calling all registered delegates for evChangeKonto.
        ///</summary>
        public void evChangeKonto(ref bool Gegenkonto, ref int SollkontoNr, ref string BuKz) {
            if ((this.m_evChangeKontoDelegate != null)) {
                // All three values are passed by reference, so a handler's changes to Gegenkonto,
                // SollkontoNr or BuKz go back to the source.
                this.m_evChangeKontoDelegate(ref Gegenkonto, ref SollkontoNr, ref BuKz);
            }
        }

        /// <summary>
        ///NoPIA default event handler calling all registered delegates for evEntrySaved.
        ///</summary>
        public void evEntrySaved(ref int selNr, ref string[] saveEntry) {
            if ((this.m_evEntrySavedDelegate != null)) {
                // A handler can change selNr or replace the saveEntry array wholesale, and the
                // caller receives the replacement.
                this.m_evEntrySavedDelegate(ref selNr, ref saveEntry);
            }
        }

        /// <summary>
        ///Default event handler calling all registered delegates for evEntryReady.
        ///</summary>
        public void evEntryReady() {
            if ((this.m_evEntryReadyDelegate != null)) {
                this.m_evEntryReadyDelegate();
            }
        }

        /// <summary>
        ///NoPIA default event handler calling all registered delegates for evGotFocus.
        ///</summary>
        public void evGotFocus(ref geBumaInputField inputField) {
            if ((this.m_evGotFocusDelegate != null)) {
                // A handler can change inputField, and the changed value goes back to the source.
                this.m_evGotFocusDelegate(ref inputField);
            }
        }

        /// <summary>
        ///NoPIA default event handler calling all registered delegates for evLostFocus.
        ///</summary>
        public void evLostFocus(ref geBumaInputField inputField) {
            if ((this.m_evLostFocusDelegate != null)) {
                // A handler can change inputField, and the changed value goes back to the source.
                this.m_evLostFocusDelegate(ref inputField);
            }
        }

        /// <summary>
        ///NoPIA default event handler calling all registered delegates for evSplitEntryBegin.
        ///</summary>
        public void evSplitEntryBegin(ref decimal Betrag) {
            if ((this.m_evSplitEntryBeginDelegate != null)) {
                // A handler can change Betrag, and the amount left after the last handler is what
                // the source receives.
                this.m_evSplitEntryBeginDelegate(ref Betrag);
            }
        }

        /// <summary>
        ///Default event handler calling all registered delegates for evSplitEntryEnd.
        ///</summary>
        public void evSplitEntryEnd() {
            if ((this.m_evSplitEntryEndDelegate != null)) {
                this.m_evSplitEntryEndDelegate();
            }
        }

        /// <summary>
        ///NoPIA default event handler calling all registered delegates for evEinzelfeldMonateStart.
        ///</summary>
        public void evEinzelfeldMonateStart(ref Interop.srvBRRechte.cEinzelfeldPflegeClass Einzelfeld) {
            if ((this.m_evEinzelfeldMonateStartDelegate != null)) {
                // The reference itself may be swapped for another cEinzelfeldPflegeClass instance,
                // which the source then receives in place of the one it passed.
                this.m_evEinzelfeldMonateStartDelegate(ref Einzelfeld);
            }
        }
    }
}
