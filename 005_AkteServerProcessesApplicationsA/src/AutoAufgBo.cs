/*
 * Loads, filters and saves scheduled server tasks and their assigned clients and offices for a
 * management UI, caching lookups per object. The flow starts with SetCurrentAufgabenArt, which
 * picks a task type from the location-filtered Aufgabenarten and drops the cached task and client
 * lists when the type changes. The Aufgaben and Mandanten properties then load lazily for that
 * type. GetAufgaben also narrows the tasks to the current client at client or office locations.
 * Most queries read CurrentAufgabenArt or CurrentAufgabe, so those must be set before calling
 * them. Saving writes the task row first and its client links second.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Akte.ServerProcesses.Applications.AutoAufgaben;
using DRAVABEX.Configuration;
using DRAVABEX.Applications.Global.Portal;
using DRAVABEX.TsenitNET;
using Interop.srvBS;
using Daltetec.Rewe.Utils;

namespace Akte.ServerProcesses.Applications.AutoAufgaben
{

	/// <summary>
	/// Holds one session's state: the location and client id passed in at construction, the
	/// selected task type and task, and lazily filled lookup lists that stay cached until cleared.
	/// </summary>
	internal class AutoAufgBo : BusinessObject
	{
		#region private Fields ----------------------------------------------------------------------------

		private List<Mitarbeiter> _mitarbeiter;
		/// <summary>
		/// Table built by GetMandanten. GetMandantNrn relies on its column order: column 0 holds
		/// the type label and column 1 holds the number.
		/// </summary>
		private DataTable _mandanten;
		private List<Aufgabe> _aufgaben;
		private Aufgabenart[] _aufgabenarten;
		/// <summary>
		/// Null until SetCurrentAufgabenArt runs. It also stays null if that call finds no task
		/// types at all.
		/// </summary>
		private Aufgabenart _currentAufgabenArt;

		private Location _location;
		/// <summary>
		/// Person id of the client or office. It is used only when _location is Mandant or Kanzlei.
		/// </summary>
		private int _clientId;

		private List<Sachgebiete> _sachgebiete;
		private List<Kanzlei> _kanzleien;
		private List<Importsystem> _importsysteme;
      
      #endregion

      #region internal Methods and Properties ------------------------------------------------------------
      /// <summary>
      /// Set only by GetAufgaben, and only to true, when the current client is found in a task that
      /// also lists other clients.
      /// </summary>
      internal Boolean MandantAlreadyInJob { get; private set; }

		internal Location Location { get { return _location; } }

		internal AutoAufgBo(Notifier notifier, string connectionString, Location location, int clientId) : base(notifier, connectionString)
		{
			_aufgaben = null;
			_mandanten = null;
			_aufgabenarten = null;
			
			_location = location;
			_clientId = clientId;
		}

		/// <summary>
		/// Caches are cleared before the new type is stored, because the comparison reads the old
		/// type. If the value is missing from the filtered list, the first listed type is used. For
		/// example, a type hidden at this location falls back to entry 0. With an empty list, the
		/// current type becomes null.
		/// </summary>
		internal void SetCurrentAufgabenArt(Enums.AufgabenArt value)
		{
			if (_currentAufgabenArt == null || _currentAufgabenArt.Art != value)
				_aufgaben = null;

			if (_currentAufgabenArt == null || _currentAufgabenArt.Art != value)
				_mandanten = null;

			var aufgabenart = Aufgabenarten.FirstOrDefault(a => a.Art == value);
			if (aufgabenart == null && Aufgabenarten.Length > 0)
				aufgabenart = Aufgabenarten[0];

			_currentAufgabenArt = aufgabenart;
		}

		internal Aufgabenart CurrentAufgabenArt { get { return _currentAufgabenArt; } }

		/// <summary>
		/// Needs CurrentAufgabe and CurrentAufgabenArt to be set. It returns the task's own rolling
		/// log files plus the host process's log files, both taken only from the top level of the
		/// log folder.
		/// </summary>
		internal IEnumerable<FileInfo> GetProtokolle()
		{
         IEnumerable<FileInfo> EnumerateProtokolle(string searchPattern)
         {
            var protocolPath = Path.Combine(Globals.DataPath, "PROTOKOLLE", "Logs");
            var dir = new DirectoryInfo(protocolPath);
            return dir.EnumerateFiles(searchPattern, SearchOption.TopDirectoryOnly);
         }

         int aufgabeId = CurrentAufgabe.Id;
         // The name is lowercased before ".exe" is removed, so "Import.EXE" becomes "import". For
         // task 17 that gives the pattern "import_17.log.*".
         string processName = CurrentAufgabenArt.ProcessExe.ToLower().Replace(".exe", string.Empty);
         string aufgabePattern = string.Format("{0}_{1}.log.*", processName, aufgabeId);
         const string hostPattern = "Akte.ServerProcesses.AutoAufgabenHost.log.*";
         var aufgabeProtokolle = EnumerateProtokolle(aufgabePattern);
         var hostProtokolle = EnumerateProtokolle(hostPattern);
         return aufgabeProtokolle.Union(hostProtokolle);
      }

		/// <summary>
		/// Loaded once per object. The filtering depends on _location, which is fixed at
		/// construction, so the cached array stays valid.
		/// </summary>
		internal Aufgabenart[] Aufgabenarten { get { return _aufgabenarten ?? (_aufgabenarten = GetAufgabenarten()); } }

		private Aufgabenart[] GetAufgabenarten()
		{
			// Global switch read once per load. It gates whether the client-import type is
			// offered.
			bool adsActivated = PortalRequest.GetGlobalValueBool(180);
			var aufgabenarten = new List<Aufgabenart>();
			const string sql = 
				@"
                SELECT idAutoAufgabenArt, AutoAufgabenArt, Bezeichnung, ProcessExe
                FROM tAutoAufgabenArt 
                WHERE ShowInUi = 1
                ORDER BY Bezeichnung ASC
            ";
			using (SqlDataReader reader = ExecuteReader(sql))
			{
				while (reader.Read())
				{
					var art = new Aufgabenart
					          	{
					          		Id = reader.GetInt32(0),
					          		Art = (Enums.AufgabenArt) reader.GetInt32(1),
					          		Bezeichnung = reader.GetString(2),
					          		ProcessExe = reader.GetString(3)
					          	};
					// The rules below run in order, and any failing rule skips the row. At
					// Mandant, only the booking-import and importer types survive. Those two are
					// also allowed at Zentralakte and Kanzlei. Message deletion appears only at
					// Zentralakte and needs a second global switch.
					if (art.Art == Enums.AufgabenArt.MandantenImport && !adsActivated) //Aufgabe Mandantenimport
						continue;

					// Every other type is hidden at a client location but stays listed at Kanzlei
					// and Zentralakte.
					if (art.Art != Enums.AufgabenArt.BuchungenAusAOC && art.Art != Enums.AufgabenArt.AkteImporter) //alle außer Buchungsimport und AkteImporter
					{
						if (_location == Location.Mandant)
							continue;
					}

					if (art.Art == Enums.AufgabenArt.BuchungenAusAOC || art.Art == Enums.AufgabenArt.AkteImporter) //Aufgabe Buchungsimport und AkteImporter
					{
						if (_location != Location.Mandant && _location != Location.Zentralakte && _location != Location.Kanzlei)
                  continue;
					}

	            if (art.Art == Enums.AufgabenArt.PortalnachrichtenLoeschen && _location != Location.Zentralakte)
		            continue;

	            if (art.Art == Enums.AufgabenArt.PortalnachrichtenLoeschen && _location == Location.Zentralakte && !PortalRequest.GetGlobalValueBool(179))
		            continue;

					// Type value 0 is kept only when the installed product is DALTETEC, as the
					// existing note says.
					if (AkteProdukt.InstalledProdukt != AkteProdukt.DALTETEC && (int)art.Art == 0)	//AutoAufgabenArt.NotInitialized gibts nicht in der DB, wird aber in DALTETEC benötigt
						continue;

					aufgabenarten.Add(art);
				}
			}
			return aufgabenarten.ToArray();
		}

		internal Aufgabe CurrentAufgabe { get; set; }

		/// <summary>
		/// Loaded on first access and traced. The cache is cleared by SetCurrentAufgabenArt when
		/// the type changes, but not by Refresh.
		/// </summary>
		internal DataTable Mandanten
		{
			get
			{
            if (_mandanten == null)
            {
					Static.Trace.TraceInformation("Get Mandanten --- BEGINN");
					_mandanten = GetMandanten();
					Static.Trace.TraceInformation("Get Mandanten --- ENDE");
            }
				return _mandanten;
			}
		}

		/// <summary>
		/// Built by GetAufgaben for the current task type. Refresh or a type change sets it to null
		/// so that the next read reloads it.
		/// </summary>
		internal List<Aufgabe> Aufgaben
		{
			get
			{
				if (_aufgaben == null)
				{
					_aufgaben = GetAufgaben();
				}
				return _aufgaben;
			}
		}

		/// <summary>
		/// The type is resolved against the filtered list, so saving a type hidden at this location
		/// throws. The task row is saved first because SaveAutoAufgabe writes the database id back
		/// into aufgabe.Id, which SaveMandanten then uses for new tasks. The return value is always
		/// 0.
		/// </summary>
		internal int SaveAufgabe(Aufgabe aufgabe, bool saveMandanten)
		{
			const int result = 0;
			Aufgabenart art = Aufgabenarten.FirstOrDefault(a => a.Art == aufgabe.Aufgabenart);
			if(art == null)
				throw new Exception(string.Format("Die Aufgabenart {0} ist nicht in der DB enthalten.", aufgabe.Aufgabenart));

			SaveAutoAufgabe(aufgabe, art);
			if (saveMandanten)
				SaveMandanten(aufgabe);
			return result;
		}

		/// <summary>
		/// Replaces all client links of the task: it deletes them, then inserts one row per id. It
		/// returns the row count of the last insert. With no ids, it returns the number of deleted
		/// rows.
		/// </summary>
		private int SaveMandanten(Aufgabe aufgabe)
		{
			const string del = "DELETE FROM tAutoAufgabeMandant WHERE flAutoAufgabeId = @idAutoAufgabe";
			SqlParameter[] parameters = { new SqlParameter("@idAutoAufgabe", SqlDbType.Int) {Value = aufgabe.Id}};
			int result = ExecuteNonQuery(CommandType.Text, del, parameters);

			const string sql = 
				@"
                INSERT INTO tAutoAufgabeMandant 
                (flAutoAufgabeId, flPsIdMandantKanzlei) 
                VALUES (@idAutoAufgabe, @psIdMandantKanzlei)
            ";

			List<int> mandanten = aufgabe.GetMandantIds();
			foreach (int mandant in mandanten)
			{
				parameters = new[]
				             	{
				             		new SqlParameter("@idAutoAufgabe", DbType.Int32) {Value = aufgabe.Id},
				             		new SqlParameter("@psIdMandantKanzlei", DbType.Int32) {Value = mandant}
				             	};
				result = ExecuteNonQuery(CommandType.Text, sql, parameters);
			}

			return result;
		}

		/// <summary>
		/// Fills the shared user store only when no user name is set yet, so later calls do
		/// nothing. The name is the logged-in employee's short name. The second value comes from
		/// GetUserData.
		/// </summary>
		internal void UpdateUserDataStore()
		{
			#region used global variables by GDPdU ExportOnServer

			if (!(String.IsNullOrEmpty(UserDataStore.CurrentUserName)))
				return;
			Mitarbeiter mitarbeiter = GetAngemeldeterMitarbeiter();
			UserDataStore.CurrentUserName = mitarbeiter.Kurzname;
			UserDataStore.CurrentUserPassword = GetUserData(mitarbeiter);

			#endregion
		}

		/// <summary>
		/// Returns false when the client or office is already linked to any other task, of any
		/// type. It needs CurrentAufgabe, whose id excludes the task being edited.
		/// </summary>
		internal bool IsMandantSelectable(int psId)
		{
			const string sql =
				@"
                SELECT CASE WHEN EXISTS(
	                SELECT * FROM tAutoAufgabeMandant
	                WHERE flPsIdMandantKanzlei = @idMandant AND flAutoAufgabeId <> @idAufgabe
	                ) THEN 1
	                ELSE 0
	                END
            ";
			SqlParameter[] parameters =
				{
					new SqlParameter("@idMandant", SqlDbType.Int) {Value = psId},
					new SqlParameter("@idAufgabe", SqlDbType.Int) {Value = CurrentAufgabe.Id}
				};
			var result = (int)ExecuteScalar(CommandType.Text, sql, parameters);
			if (result == 1)
				return false;
			return true;
		}
		#endregion

		#region private Methods ----------------------------------------------------------------------------

		private void SaveAutoAufgabe(Aufgabe aufgabe, Aufgabenart art)
		{
			// The stored procedure returns the task id as a scalar. The cast to int requires that
			// it returns a value.
			const string sp = "AutoAufgabePersist";
			SqlParameter[] parameters =
				new[]
					{
						new SqlParameter("@id", SqlDbType.Int) {Value = aufgabe.Id},
						new SqlParameter("@idArt", SqlDbType.Int) {Value = art.Id},
						new SqlParameter("@idMitarbeiterGeandert", SqlDbType.Int) {Value = aufgabe.Geaendert?.Id},
						new SqlParameter("@idMitarbeiterLogin", SqlDbType.Int) {Value = aufgabe.Login?.Id},
						new SqlParameter("@geaendert", SqlDbType.DateTime) {Value = DateTime.Now},
						new SqlParameter("@ausfuehrungAb", SqlDbType.DateTime) {Value = aufgabe.Start},
						new SqlParameter("@zeitfensterVon", SqlDbType.DateTime) {Value = aufgabe.ZeitfensterVon},
						new SqlParameter("@zeitfensterBis", SqlDbType.DateTime) {Value = aufgabe.ZeitfensterBis},
						new SqlParameter("@rhythmus", SqlDbType.SmallInt) {Value = aufgabe.Rhythmus},
						new SqlParameter("@rhythmusCount", SqlDbType.Int) {Value = aufgabe.RhythmusCount},
						new SqlParameter("@processParams", SqlDbType.NVarChar) {Value = aufgabe.SpecialProperties},
					};
			// For a new task with id 0, this replaces 0 with the id the procedure produced.
			aufgabe.Id = (int)ExecuteScalar(CommandType.StoredProcedure, sp, parameters);
			// This timestamp is taken separately from the @geaendert value sent above, so the two
			// can differ slightly.
			aufgabe.GeaendertAm = DateTime.Now;
		}

		internal void DeleteAufgabe(Aufgabe aufgabe)
		{
			const string sql = "DELETE FROM tAutoAufgabe WHERE idAutoAufgabe = @id";
			SqlParameter[] parameters = { new SqlParameter("@id", SqlDbType.Int) {Value = aufgabe.Id}};
			ExecuteScalar(CommandType.Text, sql, parameters);
		}

		/// <summary>
		/// The local helper maps an employee id to an entry in MitarbeiterList. It returns null for
		/// a database null, and also for ids not in that list, such as departed or deleted staff.
		/// </summary>
		private List<Aufgabe> GetAufgaben()
		{
			Mitarbeiter NullableMitarbeiter(SqlDataReader reader, int readerIndex)
			{
				if (reader.IsDBNull(readerIndex))
					return null;
				return MitarbeiterList.FirstOrDefault(x => x.Id == reader.GetInt32(readerIndex));
			}

			var result = new List<Aufgabe>();

			// The last column is the newest level 3 or 4 log entry of the task. ProcessParams is
			// turned into an empty string so that GetString cannot fail on null.
			const string sql =
			@"
	            SELECT a.idAutoAufgabe,
	            art.Bezeichnung,
	            a.LetzteAenderung,
	            a.Ps_Id_Mitarbeiter_LetzteAenderung,
	            a.LetzteAusfuehrung,
	            a.Ps_Id_Mitarbeiter_Ausfuehrung,
	            a.AusfuehrungAb,
	            a.ZeitfensterVon,
	            a.ZeitfensterBis,
	            a.Rhythmus,
	            a.RhythmusCount,
	            ISNULL(a.ProcessParams, ''),
                (SELECT TOP 1 ErstelltAm 
                    FROM dbo.tAutoAufgabeProtokoll 
                    WHERE flArt = art.idAutoAufgabenArt 
                    AND flAutoAufgabeId = a.idAutoAufgabe
                    AND LogLevel IN (3, 4) 
                    ORDER BY ErstelltAm DESC)
	            FROM tAutoAufgabe a 
	            INNER JOIN tAutoAufgabenArt art ON a.flArt = art.idAutoAufgabenArt
        	    WHERE art.AutoAufgabenArt = @art 
            ";
			// This filters on the enum value of the type, while GetAufgabeZugeordneteMandantIds
			// filters on the type's database id.
			SqlParameter[] parameters = new[] {new SqlParameter("@art", SqlDbType.Int) {Value = CurrentAufgabenArt.Art}};
			using (SqlDataReader reader = ExecuteReader(CommandType.Text, sql, parameters))
			{
				while (reader.Read())
				{
					Aufgabe aufgabe = null;
					// The concrete subclass must match the one GetDataSource casts to for the same
					// type. Types not listed, such as monitoring, get the base Aufgabe.
					switch (CurrentAufgabenArt.Art)
					{
						case Enums.AufgabenArt.DateiImportAktenmanager:
							aufgabe = new AufgabeDigitalbar();
							break;
						case Enums.AufgabenArt.BuchungenAusAOC:
							aufgabe = new AufgabeBuchungen();
							break;
						case Enums.AufgabenArt.DorrinexOnlineRights:
							aufgabe = new AufgabeDorrinexOnlineRights();
							break;
						case Enums.AufgabenArt.AkteImporter:
							aufgabe = new AufgabeAkteImporter();
							break;
						case Enums.AufgabenArt.Devisenkurse:
							aufgabe = new AufgabeDevisenkursImport();
							break;
						case Enums.AufgabenArt.PortalnachrichtenLoeschen:
							aufgabe = new AufgabePortalnachrichtenLoeschen();
							break;
						case Enums.AufgabenArt.MandantenImport:
							aufgabe = new AufgabeMandantenImport();
							break;
						case Enums.AufgabenArt.SmartConnectSync:
							aufgabe = new AufgabeSmartConnectSync();
							break;
						default:
							aufgabe = new Aufgabe();
							break;
					}
					if (aufgabe != null)
					{
						aufgabe.Aufgabenart = CurrentAufgabenArt.Art;
						aufgabe.Id = reader.GetInt32(0);
						aufgabe.AufgabenartDisplay = reader.GetString(1);
						aufgabe.GeaendertAm = reader.GetDateTime(2);
						aufgabe.Geaendert = NullableMitarbeiter(reader, 3);
						aufgabe.LetzterStart = Static.NullableDateTime(reader, 4);
						aufgabe.Login = NullableMitarbeiter(reader, 5);
						aufgabe.Start = Static.NullableDateTime(reader, 6);
						aufgabe.ZeitfensterVon = Static.NullableDateTime(reader, 7);
						aufgabe.ZeitfensterBis = Static.NullableDateTime(reader, 8);
						aufgabe.Rhythmus = (Enums.Rhythmus) reader.GetInt16(9);
						aufgabe.RhythmusCount = reader.GetInt32(10);
						aufgabe.SpecialProperties = reader.GetString(11);
						// When the task has no warning or error entry, it shows a fixed text.
						// Otherwise it shows the newest timestamp formatted in German day-first
						// style.
						aufgabe.LastErrorLog = reader.IsDBNull(12) ? "keine Fehler aufgetreten" : reader.GetDateTime(12).ToString("dd.MM.yyyy HH:mm:ss");

						result.Add(aufgabe);
					}
				}
			}

			// Tasks are collected for removal and taken out after the loop, because removing items
			// from a list while a foreach runs over it throws.
			var delEntries = new List<Aufgabe>();
			foreach (Aufgabe aufgabe in result)
			{
				List<int> mandanten = GetAufgabeMandantIds(aufgabe.Id);
				// Example with client id 42: a task linked to [57] is dropped; a task linked to
				// [42] is kept; a task linked to [42, 57] is kept, shows the notice, and sets
				// MandantAlreadyInJob. The notice can appear once for each such task.
				if (_location == Location.Mandant
					|| _location == Location.Kanzlei) //Kanzleien und Mandanten können nur von der Zentrale aus angelegt werden, daher nur hier Filtern
				{
					if (mandanten.IndexOf(_clientId) == -1)
					{
						delEntries.Add(aufgabe);
						continue;
					}
					if (mandanten.Count > 1
						&& mandanten.IndexOf(_clientId) >= 0)
					{
						var mandantIds = new List<int>(1)
						           	{
						           		_clientId
						           	};
						var mandantNr = GetMandantNrn(mandantIds, _location == Location.Kanzlei).FirstOrDefault();
						MessageBox.Show(string.Format("Für {0} \"{1}\" ", (_location == Location.Mandant ? "den Mandanten" : "die Kanzlei"), mandantNr) +
							"wurde bereits eine Automatische Aufgabe in der Zentralakte angelegt, in der weitere Mandanten/Kanzleien enthalten sind." + Environment.NewLine +
							"Bitte nehmen Sie die Verwaltung des automatischen Buchungsimports im Dokument \"automatische Aufgaben\" in der Zentralakte vor.",
							"Automatische Aufgaben / Buchungsimport", MessageBoxButtons.OK, MessageBoxIcon.Information);
						MandantAlreadyInJob = true;
					}
				}
				aufgabe.SetMandantIds(mandanten);

				aufgabe.SetZugeordneteMandantIds(GetAufgabeZugeordneteMandantIds(aufgabe));

				// The same linked ids are split by type: client numbers first, then office
				// numbers. Ids missing from Mandanten are left out of both.
				List<int> mandantnrs =  GetMandantNrn(mandanten, isKanzleien:false);
				aufgabe.SetMandantNrn(mandantnrs, isKanzleien:false);

				List<int> kanzleinrs =  GetMandantNrn(mandanten, isKanzleien:true);
				aufgabe.SetMandantNrn(kanzleinrs, isKanzleien:true);
			}
			foreach (Aufgabe aufgabe in delEntries)
			{
				result.Remove(aufgabe);
			}
			return result;
		}

		/// <summary>
		/// Each id is looked up in the Mandanten table, and only the first matching row is used. A
		/// row counts when its label equals "Kanzlei" exactly as isKanzleien asks. For example, ids
		/// [10, 20], where 10 is client no. 1001 and 20 is office no. 5, give [1001] for false and
		/// [5] for true.
		/// </summary>
		private List<int> GetMandantNrn(List<int> mandantIds, bool isKanzleien)
		{
			var nrs = new List<int>();
			foreach (var mandantId in mandantIds)
			{
				var rows = Mandanten.Select(string.Format("PsId={0}", mandantId));
				if (rows.Count() > 0 && (rows[0].Field<string>(0) == "Kanzlei") == isKanzleien)
					nrs.Add(rows[0].Field<int>(1));
			}
			return nrs;
		}

		private List<int> GetAufgabeMandantIds(int id)
		{
			var retVal = new List<int>();
			const string sql =
				@"
                SELECT flPsIdMandantKanzlei 
                FROM tAutoAufgabeMandant 
                WHERE flAutoAufgabeId = @idAutoAufgabe 
            ";
			SqlParameter[] parameters = { new SqlParameter("@idAutoAufgabe", SqlDbType.Int) {Value = id} };
			using (SqlDataReader reader = ExecuteReader(CommandType.Text, sql, parameters))
			{
				while (reader.Read())
				{
					retVal.Add(reader.GetInt32(0));
				}
			}
			return retVal;
		}

		/// <summary>
		/// Collects the client ids already linked to other tasks of the current type. For a new
		/// task with id 0, this returns the links of every saved task of that type.
		/// </summary>
		private List<int> GetAufgabeZugeordneteMandantIds(Aufgabe aufgabe)
		{
			var retVal = new List<int>();
			const string sql =
				@"
            SELECT am.flPsIdMandantKanzlei
            FROM tAutoAufgabeMandant am
                INNER JOIN tAutoAufgabe aa ON am.flAutoAufgabeId = aa.idAutoAufgabe
            WHERE aa.flArt = @idArt AND aa.idAutoAufgabe <> @idAufgabe
            ";
			SqlParameter[] parameters =
				new[]
					{
						new SqlParameter("@idArt", SqlDbType.Int) {Value = CurrentAufgabenArt.Id},
						new SqlParameter("@idAufgabe", SqlDbType.Int) {Value = aufgabe.Id}
					};
			using (SqlDataReader reader = ExecuteReader(CommandType.Text, sql, parameters))
			{
				while (reader.Read())
				{
					retVal.Add(reader.GetInt32(0));
				}
			}
			return retVal;
		}

      #endregion

		/// <summary>
		/// Only the task list is reloaded on next access. Client and lookup caches stay as they
		/// are.
		/// </summary>
		internal void Refresh()
		{
			_aufgaben = null;
		}

		/// <summary>
		/// Returns the task list typed for data binding. Each Cast expects the subclass that
		/// GetAufgaben creates for the same type. Types with no case return null.
		/// </summary>
		internal object GetDataSource()
		{
			switch (CurrentAufgabenArt.Art)
			{
				case Enums.AufgabenArt.DateiImportAktenmanager:
					return Aufgaben.Cast<AufgabeDigitalbar>();
				case Enums.AufgabenArt.BuchungenAusAOC:
					return Aufgaben.Cast<AufgabeBuchungen>();
				case Enums.AufgabenArt.CpmMonitoring:
					return Aufgaben;
				case Enums.AufgabenArt.PortalnachrichtenLoeschen:
					return Aufgaben.Cast<AufgabePortalnachrichtenLoeschen>();
				case Enums.AufgabenArt.DorrinexOnlineRights:
					return Aufgaben.Cast<AufgabeDorrinexOnlineRights>();
				case Enums.AufgabenArt.AkteImporter:
					return Aufgaben.Cast<AufgabeAkteImporter>();
				case Enums.AufgabenArt.Devisenkurse:
					return Aufgaben.Cast<AufgabeDevisenkursImport>();
				case Enums.AufgabenArt.MandantenImport:
					return Aufgaben.Cast<AufgabeMandantenImport>();
				case Enums.AufgabenArt.SmartConnectSync:
					return Aufgaben.Cast<AufgabeSmartConnectSync>();
				default:
					return null;
			}
		}

		/// <summary>
		/// The four lookup lists below are each loaded on first access and then kept for the life
		/// of this object.
		/// </summary>
		internal List<Sachgebiete> Sachgebiete
		{
			get { return _sachgebiete ?? (_sachgebiete = GetSachgebiete()); }
		}
		internal List<Mitarbeiter> MitarbeiterList
		{
			get { return _mitarbeiter ?? (_mitarbeiter = GetMitarbeiter()); }
		}
		internal List<Kanzlei> Kanzleien
		{
			get { return _kanzleien ?? (_kanzleien = GetKanzleien()); }
		}
		internal List<Importsystem> Importsysteme
		{
			get { return _importsysteme ?? (_importsysteme = GetImportsysteme()); }
		}

		/// <summary>
		/// Returns null when the portal's logged-in employee is not in the filtered employee list.
		/// </summary>
		internal Mitarbeiter GetAngemeldeterMitarbeiter()
		{
			OfficeClerk clerk = PortalRequest.GetAngemeldeterMitarbeiterEx();
			return MitarbeiterList.FirstOrDefault(m => m.Id == clerk.Ps_Id);
		}

		/// <summary>
		/// Builds an unsaved task with type defaults. The booking, importer and sync variants are
		/// given the client ids already taken by other tasks of the type.
		/// </summary>
		internal Aufgabe GetDefaultAufgabe()
		{

			switch (CurrentAufgabenArt.Art)
			{
				case Enums.AufgabenArt.DateiImportAktenmanager:
					return new AufgabeDigitalbar();
				case Enums.AufgabenArt.BuchungenAusAOC:
					var aufgabeBuchungen = new AufgabeBuchungen { Id = 0 };
					aufgabeBuchungen.SetZugeordneteMandantIds(GetAufgabeZugeordneteMandantIds(aufgabeBuchungen));
					return aufgabeBuchungen;
				case Enums.AufgabenArt.DorrinexOnlineRights:
					return new AufgabeDorrinexOnlineRights();
				case Enums.AufgabenArt.AkteImporter:
					var aufgabeImporter = new AufgabeAkteImporter();
					aufgabeImporter.SetZugeordneteMandantIds(GetAufgabeZugeordneteMandantIds(aufgabeImporter));
					return aufgabeImporter;
				case Enums.AufgabenArt.Devisenkurse:
					return new AufgabeDevisenkursImport();
				case Enums.AufgabenArt.MandantenImport:
					return new AufgabeMandantenImport();
				case Enums.AufgabenArt.PortalnachrichtenLoeschen:
					var aufgabeNachrichten = new AufgabePortalnachrichtenLoeschen();
					// Combined with Rhythmus Tage and count 1, the new task first runs the next
					// day at 04:00 and then repeats daily.
					aufgabeNachrichten.Start = DateTime.Today.AddDays(1.0).AddHours(4.0);
					aufgabeNachrichten.Rhythmus = Enums.Rhythmus.Tage;
					aufgabeNachrichten.RhythmusCount = 1;
					return aufgabeNachrichten; //Next day 4am
				case Enums.AufgabenArt.SmartConnectSync:
					var aufgabe = new AufgabeSmartConnectSync();
					aufgabe.SetZugeordneteMandantIds(GetAufgabeZugeordneteMandantIds(aufgabe));
					return aufgabe;
				default:
					return null;
			}
		}
		#region private Methods ----------------------------------------------------------------------------

		/// <summary>
		/// At a client location, the result is limited to the client's own row of type 0. At an
		/// office location, it is limited to the office's own row of type -1. Elsewhere, all
		/// current, non-deleted clients and offices are listed.
		/// </summary>
		private DataTable GetMandanten()
		{
			string mandantWhere = string.Empty;
			if (_location == Location.Mandant || _location == Location.Kanzlei)
			{
				mandantWhere = "AND mb.idPerson = @psIdMandantKanzlei ";
				// Only a fixed literal is appended here. The person id stays a parameter.
				mandantWhere += "AND mz.MaZt_Kanzlei = " + ((_location == Location.Mandant) ? "0" : "-1");
			}
			string sql =
				@"
                SELECT CASE mz.MaZt_Kanzlei
                    WHEN 0 THEN 'Mandant' ELSE 'Kanzlei' END as [ ],
                    mb.dlNr AS [Nr.], mb.dsKurzname AS Kurzname, 
                    pl.Pl_Name as Name, pl.Pl_Vorname as Vorname, pl.Pl_Bezeichnung as Bezeichnung,
                    mb.idPerson as PsId,
                    0 as selectbit,
                    '' as zugeordnet,
                    COALESCE (
	                (
		                SELECT TOP 1 
		                CASE 
			                WHEN pp.LoginFlags & 8 <> 0 THEN 'verknüpft'
			                WHEN pp.LoginFlags & 4 <> 0 THEN 'deaktiviert'
			                WHEN pp.LoginFlags & 2 <> 0 THEN 'erstellt'
			                WHEN pp.LoginFlags & 1 <> 0 THEN 'beantragt'
		                END
		                FROM Person_Portal pp 
		                LEFT JOIN dbo.Portal_Organization po ON pp.Ps_Id = po.Ps_Id
		                WHERE pp.Ps_Id = pl.Ps_Id AND pp.dlNetworkMemberType IN ( 5, 10 )
		                AND (po.IsHidden IS NULL OR po.IsHidden = 0) 
	                ), 'nicht erstellt') AS [PortalLogin]
                FROM Mandant_Zeit mz 
            	    INNER JOIN Personalie pl ON pl.Pl_Id = mz.Pl_Id 
                    INNER JOIN tTempMandantenBrowser mb ON mb.flPersonalieZeit = mz.Zt_Id 
                WHERE mz.MaZt_Kanzlei IN (0, -1) AND mz.dbCurrentYear <> 0 AND mb.diPapierkorb = 0 
                " + mandantWhere + @"
                ORDER BY mz.MaZt_Kanzlei, mb.dlNr
            "; //Allways get both types (0 mandant,-1 kanzlei)

			// The parameter is always sent, even when the query text does not use it.
			SqlParameter[] parameters = { new SqlParameter("@psIdMandantKanzlei", SqlDbType.Int) { Value = _clientId } };
			DataSet dataset = ExecuteDataset(CommandType.Text, sql, parameters);
			return dataset.Tables[0];
		}

		/// <summary>
		/// Aktentyp is the highest file type in the register tree. It is null when the register has
		/// no tree rows.
		/// </summary>
		private List<Sachgebiete> GetSachgebiete()
		{
			var result = new List<Sachgebiete>();
			string sql =
				@"
                SELECT Reg_Id, Reg_Bezeichnung, (SELECT MAX(dlAktentyp) FROM tRegisterTree WHERE tRegisterTree.flRegister = Register.Reg_Id)
                FROM Register 
                INNER JOIN tIARegister ON Register.Reg_Id = tIARegister.fiReg 
                INNER JOIN tInstArt ON tIARegister.fiIA = tInstArt.idIA
                WHERE tInstArt.dbIALizenz <> 0 -- installiertes Produkt
                ORDER BY Reg_Bezeichnung ASC
            ";
			using (SqlDataReader reader = ExecuteReader(CommandType.Text, sql))
			{
				while (reader.Read())
				{
					result.Add(new Sachgebiete
					           	{
					           		Id = reader.GetInt32(0),
					           		Name = reader.GetString(1),
					           		Aktentyp = reader.IsDBNull(2) ? (int?)null : reader.GetInt32(2),
					           	});
				}
			}
			return result;
		}

		/// <summary>
		/// Filters out one employee type, staff whose leaving date has passed, and deleted entries.
		/// Missing names become empty strings.
		/// </summary>
		private List<Mitarbeiter> GetMitarbeiter()
		{
			const string sql = @"
                SELECT [ID], [Nummer], [Kurzname], [Name], [Vorname] 
                FROM dbo.V_DRAVABEX_System_Stammdaten_MitarbeiterAll 
                WHERE Mitarbeitertyp <> 8 
                AND ([Ausgeschieden am] IS NULL OR [Ausgeschieden am] > GETDATE()) 
                AND [DeleteFlag] = 0 
                ORDER BY Kurzname
            ";
			var result = new List<Mitarbeiter>();
			using (SqlDataReader reader = ExecuteReader(sql))
			{
				while (reader.Read())
				{
					var mitarbeiter = new Mitarbeiter
					                  	{
					                  		Id = reader.GetInt32(0),
					                  		Nummer = reader.GetInt32(1),
					                  		Kurzname = reader.IsDBNull(2) ? string.Empty : reader.GetString(2),
					                  		Name = reader.IsDBNull(3) ? string.Empty : reader.GetString(3),
					                  		VorName = reader.IsDBNull(4) ? string.Empty : reader.GetString(4),
					                  	};
					result.Add(mitarbeiter);
				}
			}
			return result;
		}

		/// <summary>
		/// Missing office names become empty strings.
		/// </summary>
		private List<Kanzlei> GetKanzleien()
		{
			const string sql = @"SELECT ID, [Kanzlei Nr.], Akte
                           FROM dbo.V_DRAVABEX_System_Stammdaten_Akten 
                           WHERE Aktentyp = 2                               -- UI_glAKTENTYP_KANZLEI
                           AND lDeleteFlag = 0                              -- OI_glAKTE_DELETED_NOT
                           ORDER BY [Kanzlei Nr.]";

			var kanzleien = new List<Kanzlei>();
			using (SqlDataReader reader = ExecuteReader(CommandType.Text, sql))
			{
				while (reader.Read())
				{
					kanzleien.Add(new Kanzlei()
					              	{
					              		Ps_Id = reader.GetInt32(0),
					              		Ps_Nr = reader.GetInt32(1),
					              		Name = !reader.IsDBNull(2) ? reader.GetString(2) : string.Empty
					              	});
				}
			}
			return kanzleien;
		}

      /// <summary>
      /// Reads the employee's stored value, decrypts it with the helper class, and removes as many
      /// leading characters as the employee's short name has.
      /// </summary>
      private string GetUserData(Mitarbeiter mitarbeiter)
      {
         var parameter = new[]
                         	{
                         		new SqlParameter("@idMitarbeiter", SqlDbType.Int) {Value = mitarbeiter.Id},
                         	};
         const string sql = "SELECT Passwort FROM SYS_Passwort WHERE Ps_Id = @idMitarbeiter";
         var value = ExecuteScalar(CommandType.Text, sql, parameter) as string;

         var cr = new BSCryptClass();

         bool convertResult = false;
         var result = new StringBuilder(cr.gsCryptStringRC4Key(5, value, ref convertResult));

         return result.Remove(0, mitarbeiter.Kurzname.Length)
            .ToString();
      }

      /// <summary>
      /// Removes protocol entries strictly older than the given time, for all tasks, and returns
      /// the number of rows deleted.
      /// </summary>
      internal int DeleteLogEntries(DateTime dateDelete)
		{
			const string sql =
				@"DELETE FROM dbo.tAutoAufgabeProtokoll 
                              WHERE ErstelltAm < @DateDelete";
			SqlParameter[] parameters =
			    new[]
					{
						new SqlParameter("@DateDelete", SqlDbType.DateTime) {Value = dateDelete}
					};

			return ExecuteNonQuery(CommandType.Text, sql, parameters);
		}

		/// <summary>
		/// Returns the newest level 3 or 4 description across all tasks of the current type, or
		/// null when there is none.
		/// </summary>
		internal string GetErrorDescription()
		{
			const string sql =
				@"SELECT TOP 1 Beschreibung 
                              FROM dbo.tAutoAufgabeProtokoll 
                              WHERE flArt = (SELECT idAutoAufgabenArt FROM dbo.tAutoAufgabenArt WHERE AutoAufgabenArt = @AufgabenArt)
                              AND LogLevel IN (3, 4)
                              ORDER BY ErstelltAm DESC";
			SqlParameter[] parameters =
			    new[]
					{
						new SqlParameter("@AufgabenArt", SqlDbType.Int) {Value = (int) CurrentAufgabenArt.Art}
					};
			object result = ExecuteScalar(CommandType.Text, sql, parameters);

			return result?.ToString();
		}

		/// <summary>
		/// Needs CurrentAufgabe. Because only levels 3 and 4 are selected, the Status column shows
		/// only 'Warnung' or 'Fehler'.
		/// </summary>
		internal DataTable GetLogEntries()
		{
			const string sql =
				@"SELECT ErstelltAm, ProcessId, 
                        Status = CASE LogLevel
                            WHEN 6 THEN 'Aus'
                            WHEN 5 THEN 'Kritisch'
                            WHEN 4 THEN 'Fehler'
                            WHEN 3 THEN 'Warnung'
                            WHEN 2 THEN 'Info'
                            WHEN 1 THEN 'Debug'
                            ELSE 'Alles'
                            END,
                        Beschreibung 
                        FROM dbo.tAutoAufgabeProtokoll 
                        WHERE flArt = (SELECT idAutoAufgabenArt FROM dbo.tAutoAufgabenArt WHERE AutoAufgabenArt = @AufgabenArt)
                        AND LogLevel IN (3, 4)
                        AND flAutoAufgabeId = @idAutoAufgabe
                        ORDER BY ErstelltAm DESC, ProcessId ASC";

			SqlParameter[] parameters =
			    new[]
					{
						new SqlParameter("@AufgabenArt", SqlDbType.Int) {Value = (int) CurrentAufgabenArt.Art},
						new SqlParameter("@idAutoAufgabe", SqlDbType.Int) {Value = CurrentAufgabe.Id}
					};
		   var dataSet = ExecuteDataset(CommandType.Text, sql, parameters);

			return dataSet.Tables[0];
		}

		/// <summary>
		/// Prüft ob das Portallogin aktiv ist. 
		/// </summary>
		internal bool CheckPortalLogin()
		{
			// Central locations skip the portal check and count as active.
			if (_location == Location.Mandant || _location == Location.Kanzlei)
			{
				return PortalRequest.HasActivatedPortallogin(_clientId);
			}
			return true;
		}

		/// <summary>
		/// The WHERE conditions on the joined tables drop rows with no match, so both LEFT JOINs
		/// act like inner joins. The non-null path check lets GetString read column 2 safely.
		/// </summary>
		private List<Importsystem> GetImportsysteme()
		{
			const string sql = @"SELECT apps.ImpOrg_Nr, apps.ImpOrg_Name, info.ImpInfo_Path
                           FROM dbo.ImpOrignApps apps
                           LEFT JOIN dbo.ImpInformation info ON info.ImpInfo_OrgNr = apps.ImpOrg_Nr
                           LEFT JOIN dbo.ImpSystems systems ON systems.ImpSys_Nr = info.ImpInfo_SysNr
                           WHERE systems.ImpSys_Name = 'AkteImporter'
                           AND apps.dbDisabled = 0
                           AND info.ImpInfo_Path IS NOT NULL";

			var importsysteme = new List<Importsystem>();
			using (SqlDataReader reader = ExecuteReader(CommandType.Text, sql))
			{
				while (reader.Read())
				{
					importsysteme.Add(new Importsystem
					                  	{
					                  		ImpOrg_Nr = reader.GetInt32(0),
					                  		ImpOrg_Name = reader.GetString(1),
					                  		ImpInfo_Path = reader.GetString(2),
					                  	});
				}
			}
			return importsysteme;
		}
		#endregion
	}
}
