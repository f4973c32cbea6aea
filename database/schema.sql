-- The product database: the tables, views and stored procedures that the parts' SQL names (T-SQL).
-- SqlServer.exe (stubs/SqlServer) runs it at every start on its SQLite file; objects that exist are kept.
-- Identity columns are written "int IDENTITY(1,1) NOT NULL PRIMARY KEY", foreign keys inside CREATE TABLE.

-- Persons (clients, offices, partners and staff) ------------------------------------------------------------
CREATE TABLE Person_v4 (
	Ps_Id int NOT NULL PRIMARY KEY,
	Ps_Nr int NULL,
	Ps_Kurzname nvarchar(50) NULL,
	Mit_Id int NULL,            -- responsible clerk
	flZustKanzlei int NULL,     -- responsible office
	flZustPartner int NULL      -- responsible partner
)
GO
-- Client directory: Kanzlei = 0 a client, else an office (ManTyp_Id = 4 a partner).
CREATE TABLE vzPerson (
	Ps_Id int NOT NULL PRIMARY KEY,
	ManNr int NULL,
	Mandant nvarchar(100) NULL,
	Kanzlei int NOT NULL DEFAULT 0,
	ManTyp_Id int NULL,
	Papierkorb bit NOT NULL DEFAULT 0,
	CONSTRAINT FK_VZPERSON_PERSON FOREIGN KEY (Ps_Id) REFERENCES Person_v4 (Ps_Id)
)
GO
CREATE TABLE vzMitarbeiterGrunddaten (
	MitId int NOT NULL PRIMARY KEY,
	MitNr int NULL,
	Kurzname nvarchar(50) NULL,
	Name nvarchar(100) NULL,
	Vorname nvarchar(100) NULL,
	ExchangeUser nvarchar(255) NULL,
	Mitarbeitertyp int NOT NULL DEFAULT 0,
	AusgeschiedenAm datetime NULL,
	DeleteFlag bit NOT NULL DEFAULT 0,
	CONSTRAINT FK_MITARBEITER_PERSON FOREIGN KEY (MitId) REFERENCES Person_v4 (Ps_Id)
)
GO
CREATE TABLE Kommunikation (
	Km_Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Km_Nummer nvarchar(255) NOT NULL,
	Kom_Mitt_Id int NOT NULL    -- 3: e-mail address
)
GO
CREATE TABLE Person_Kommunikation (
	Ps_Id int NOT NULL,
	Km_Id int NOT NULL,
	CONSTRAINT PK_PERSON_KOMMUNIKATION PRIMARY KEY (Ps_Id, Km_Id),
	CONSTRAINT FK_PERSONKOM_PERSON FOREIGN KEY (Ps_Id) REFERENCES Person_v4 (Ps_Id),
	CONSTRAINT FK_PERSONKOM_KOMMUNIKATION FOREIGN KEY (Km_Id) REFERENCES Kommunikation (Km_Id)
)
GO

-- Filed e-mails (001, 002) ---------------------------------------------------------------------------------------
CREATE TABLE tEMail (
	idEMail int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	dcEntryID nvarchar(450) NOT NULL,
	dcSender nvarchar(255) NULL,
	dcReceiver nvarchar(max) NULL,
	dcSubject nvarchar(max) NULL,
	dtReceived datetime NULL,
	dtSent datetime NULL,
	dlYear int NOT NULL,
	dcKeywords nvarchar(max) NULL,
	dlAttachments int NULL,
	flResponsibleOffice int NOT NULL,
	flResponsibleClerk int NOT NULL,
	flResponsiblePartner int NULL,
	flAssociatedPerson int NOT NULL,
	dcAssociatedPersonType nvarchar(50) NULL,
	flRecordingClerk int NULL,
	CONSTRAINT FLRESPONSIBLEOFFICE FOREIGN KEY (flResponsibleOffice) REFERENCES Person_v4 (Ps_Id),
	CONSTRAINT FLRESPONSIBLECLERK FOREIGN KEY (flResponsibleClerk) REFERENCES Person_v4 (Ps_Id),
	CONSTRAINT FLRESPONSIBLEPARTNER FOREIGN KEY (flResponsiblePartner) REFERENCES Person_v4 (Ps_Id),
	CONSTRAINT FLASSOCIATEDPERSON FOREIGN KEY (flAssociatedPerson) REFERENCES Person_v4 (Ps_Id)
)
GO
-- One mail once per year and assignment.
CREATE UNIQUE INDEX IDX_UNIQUE_TEMAIL ON tEMail (dcEntryID, dlYear, flAssociatedPerson)
GO
CREATE TABLE tEMailDocument (
	flEMail int NOT NULL,
	flDocument int NOT NULL,
	CONSTRAINT PK_TEMAILDOCUMENT PRIMARY KEY (flEMail, flDocument),
	CONSTRAINT FLEMAIL FOREIGN KEY (flEMail) REFERENCES tEMail (idEMail)
)
GO
CREATE VIEW V_DRAVABEX_Applications_KOrg_EMailListe AS
SELECT
	e.idEMail,
	e.dcEntryID AS EntryId,
	e.dcSubject AS Subject,
	e.dcSender AS Sender,
	e.dcReceiver AS Receiver,
	e.dtReceived AS Received,
	e.dtSent AS Sent,
	e.dlYear AS [Year],
	e.dcKeywords AS Keywords,
	e.dlAttachments AS Attachments,
	e.flResponsibleOffice AS ResponsibleOffice,
	e.flResponsibleOffice AS ResponsibleOfficeId,
	office.Ps_Nr AS ResponsibleOfficeNr,
	office.Ps_Kurzname AS ResponsibleOfficeName,
	e.flResponsibleClerk AS ResponsibleClerk,
	e.flResponsibleClerk AS ResponsibleClerkId,
	clerk.Ps_Nr AS ResponsibleClerkNr,
	clerk.Ps_Kurzname AS ResponsibleClerkName,
	e.flResponsiblePartner AS ResponsiblePartner,
	e.flResponsiblePartner AS ResponsiblePartnerId,
	partner.Ps_Nr AS ResponsiblePartnerNr,
	partner.Ps_Kurzname AS ResponsiblePartnerName,
	e.flAssociatedPerson AS AssociatedPerson,
	e.flAssociatedPerson AS AssociatedPersonId,
	person.Ps_Nr AS AssociatedPersonNr,
	person.Ps_Kurzname AS AssociatedPersonName,
	e.dcAssociatedPersonType AS AssociatedPersonType,
	e.flRecordingClerk AS RecordingClerk
FROM tEMail e
	LEFT JOIN Person_v4 office ON office.Ps_Id = e.flResponsibleOffice
	LEFT JOIN Person_v4 clerk ON clerk.Ps_Id = e.flResponsibleClerk
	LEFT JOIN Person_v4 partner ON partner.Ps_Id = e.flResponsiblePartner
	LEFT JOIN Person_v4 person ON person.Ps_Id = e.flAssociatedPerson
GO
CREATE PROCEDURE S_DRAVABEX_Common_KOrg_TransferableObjectSystem_GetClerkFromExchangeUser
	@exchange_user nvarchar(255),
	@clerk_id int OUTPUT,
	@clerk_name nvarchar(50) OUTPUT
AS
BEGIN
	SET NOCOUNT ON;
	SELECT @clerk_id = MitId, @clerk_name = Kurzname
	FROM vzMitarbeiterGrunddaten
	WHERE ExchangeUser = @exchange_user AND DeleteFlag = 0;
END
GO
CREATE PROCEDURE S_DRAVABEX_Common_KOrg_TransferableObjectSystem_GetResponsiblesForClient
	@ps_id int,
	@responsible_clerk int OUTPUT,
	@responsible_office int OUTPUT,
	@responsible_partner int OUTPUT
AS
BEGIN
	SET NOCOUNT ON;
	SELECT @responsible_clerk = Mit_Id, @responsible_office = flZustKanzlei, @responsible_partner = flZustPartner
	FROM Person_v4
	WHERE Ps_Id = @ps_id;
END
GO
CREATE PROCEDURE S_DRAVABEX_Applications_KOrg_EMailAblage_DeleteMail
	@IdEMail int
AS
BEGIN
	DELETE FROM tEMailDocument WHERE flEMail = @IdEMail;
	DELETE FROM tEMail WHERE idEMail = @IdEMail;
END
GO

-- Documents of the KOrg applications (DataAccessFramework; 002 makes one per mail dropped on an Akte) -------------
CREATE TABLE tDocument (
	idDocument int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	flDocumentTemplate int NOT NULL,
	flPerson int NOT NULL,
	flTimeSpan int NOT NULL,
	flClerk int NOT NULL,
	dcDescription nvarchar(255) NULL,
	dtCreated datetime NOT NULL
)
GO

-- Automatic tasks (005) ------------------------------------------------------------------------------------------
CREATE TABLE tAutoAufgabenArt (
	idAutoAufgabenArt int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	AutoAufgabenArt int NOT NULL,
	Bezeichnung nvarchar(100) NOT NULL,
	ProcessExe nvarchar(255) NOT NULL,
	ShowInUi bit NOT NULL DEFAULT 1
)
GO
CREATE TABLE tAutoAufgabe (
	idAutoAufgabe int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	flArt int NOT NULL,
	LetzteAenderung datetime NOT NULL,
	Ps_Id_Mitarbeiter_LetzteAenderung int NULL,
	LetzteAusfuehrung datetime NULL,
	Ps_Id_Mitarbeiter_Ausfuehrung int NULL,
	AusfuehrungAb datetime NULL,
	ZeitfensterVon datetime NULL,
	ZeitfensterBis datetime NULL,
	Rhythmus smallint NOT NULL DEFAULT 0,
	RhythmusCount int NOT NULL DEFAULT 0,
	ProcessParams nvarchar(max) NULL,
	CONSTRAINT FK_AUTOAUFGABE_ART FOREIGN KEY (flArt) REFERENCES tAutoAufgabenArt (idAutoAufgabenArt)
)
GO
CREATE TABLE tAutoAufgabeMandant (
	flAutoAufgabeId int NOT NULL,
	flPsIdMandantKanzlei int NOT NULL,
	CONSTRAINT PK_AUTOAUFGABEMANDANT PRIMARY KEY (flAutoAufgabeId, flPsIdMandantKanzlei),
	CONSTRAINT FK_AUTOAUFGABEMANDANT_AUFGABE FOREIGN KEY (flAutoAufgabeId) REFERENCES tAutoAufgabe (idAutoAufgabe) ON DELETE CASCADE
)
GO
CREATE TABLE tAutoAufgabeProtokoll (
	idAutoAufgabeProtokoll int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ErstelltAm datetime NOT NULL,
	ProcessId int NULL,
	LogLevel int NOT NULL,
	Beschreibung nvarchar(max) NULL,
	flArt int NULL,
	flAutoAufgabeId int NULL
)
GO
-- Saves a task (@id 0: a new one) and returns its id as the scalar result.
CREATE PROCEDURE AutoAufgabePersist
	@id int,
	@idArt int,
	@idMitarbeiterGeandert int = NULL,
	@idMitarbeiterLogin int = NULL,
	@geaendert datetime,
	@ausfuehrungAb datetime = NULL,
	@zeitfensterVon datetime = NULL,
	@zeitfensterBis datetime = NULL,
	@rhythmus smallint,
	@rhythmusCount int,
	@processParams nvarchar(max) = NULL
AS
BEGIN
	SET NOCOUNT ON;
	IF @id IS NULL OR @id = 0
	BEGIN
		INSERT INTO tAutoAufgabe (flArt, LetzteAenderung, Ps_Id_Mitarbeiter_LetzteAenderung, Ps_Id_Mitarbeiter_Ausfuehrung,
			AusfuehrungAb, ZeitfensterVon, ZeitfensterBis, Rhythmus, RhythmusCount, ProcessParams)
		VALUES (@idArt, @geaendert, @idMitarbeiterGeandert, @idMitarbeiterLogin,
			@ausfuehrungAb, @zeitfensterVon, @zeitfensterBis, @rhythmus, @rhythmusCount, @processParams);
		SET @id = SCOPE_IDENTITY();
	END
	ELSE
	BEGIN
		UPDATE tAutoAufgabe
		SET flArt = @idArt, LetzteAenderung = @geaendert, Ps_Id_Mitarbeiter_LetzteAenderung = @idMitarbeiterGeandert,
			Ps_Id_Mitarbeiter_Ausfuehrung = @idMitarbeiterLogin, AusfuehrungAb = @ausfuehrungAb, ZeitfensterVon = @zeitfensterVon,
			ZeitfensterBis = @zeitfensterBis, Rhythmus = @rhythmus, RhythmusCount = @rhythmusCount, ProcessParams = @processParams
		WHERE idAutoAufgabe = @id;
	END
	SELECT @id;
END
GO

-- 005's client list ----------------------------------------------------------------------------------------------
CREATE TABLE Personalie (
	Pl_Id int NOT NULL PRIMARY KEY,
	Ps_Id int NOT NULL,
	Pl_Name nvarchar(100) NULL,
	Pl_Vorname nvarchar(100) NULL,
	Pl_Bezeichnung nvarchar(255) NULL
)
GO
-- MaZt_Kanzlei 0: a client, -1: an office.
CREATE TABLE Mandant_Zeit (
	Zt_Id int NOT NULL PRIMARY KEY,
	Pl_Id int NOT NULL,
	MaZt_Kanzlei int NOT NULL,
	dbCurrentYear int NOT NULL DEFAULT 0,
	CONSTRAINT FK_MANDANTZEIT_PERSONALIE FOREIGN KEY (Pl_Id) REFERENCES Personalie (Pl_Id)
)
GO
CREATE TABLE tTempMandantenBrowser (
	idPerson int NOT NULL,
	flPersonalieZeit int NOT NULL,
	dlNr int NOT NULL,
	dsKurzname nvarchar(50) NULL,
	diPapierkorb int NOT NULL DEFAULT 0
)
GO
CREATE TABLE Person_Portal (
	Ps_Id int NOT NULL,
	LoginFlags int NOT NULL DEFAULT 0,
	dlNetworkMemberType int NOT NULL
)
GO
CREATE TABLE Portal_Organization (
	Ps_Id int NOT NULL PRIMARY KEY,
	IsHidden bit NULL
)
GO
-- 005's subject areas, staff, offices, passwords, import systems --------------------------------------------
CREATE TABLE Register (
	Reg_Id int NOT NULL PRIMARY KEY,
	Reg_Bezeichnung nvarchar(100) NOT NULL
)
GO
CREATE TABLE tRegisterTree (
	flRegister int NOT NULL,
	dlAktentyp int NULL
)
GO
CREATE TABLE tInstArt (
	idIA int NOT NULL PRIMARY KEY,
	dbIALizenz int NOT NULL DEFAULT 0
)
GO
CREATE TABLE tIARegister (
	fiIA int NOT NULL,
	fiReg int NOT NULL
)
GO
CREATE VIEW V_DRAVABEX_System_Stammdaten_MitarbeiterAll AS
SELECT MitId AS [ID], MitNr AS [Nummer], Kurzname, Name, Vorname, Mitarbeitertyp, AusgeschiedenAm AS [Ausgeschieden am], DeleteFlag
FROM vzMitarbeiterGrunddaten
GO
-- Aktentyp as the TypeId of the clients query: 1 client, 2 office, 7 partner.
CREATE VIEW V_DRAVABEX_System_Stammdaten_Akten AS
SELECT Ps_Id AS [ID], ManNr AS [Kanzlei Nr.], Mandant AS Akte,
	CASE WHEN Kanzlei = 0 THEN 1 WHEN ManTyp_Id = 4 THEN 7 ELSE 2 END AS Aktentyp,
	Papierkorb AS lDeleteFlag
FROM vzPerson
GO
CREATE TABLE SYS_Passwort (
	Ps_Id int NOT NULL PRIMARY KEY,
	Passwort nvarchar(255) NULL
)
GO
CREATE TABLE ImpSystems (
	ImpSys_Nr int NOT NULL PRIMARY KEY,
	ImpSys_Name nvarchar(100) NOT NULL
)
GO
CREATE TABLE ImpOrignApps (
	ImpOrg_Nr int NOT NULL PRIMARY KEY,
	ImpOrg_Name nvarchar(100) NOT NULL,
	dbDisabled bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE ImpInformation (
	ImpInfo_OrgNr int NOT NULL,
	ImpInfo_SysNr int NOT NULL,
	ImpInfo_Path nvarchar(260) NULL
)
GO
-- Global values of the installation (PortalRequest.GetGlobalValueBool: set when not 0; 179 portal messages, 180 client import).
CREATE TABLE tGlobalValue (
	Id int NOT NULL PRIMARY KEY,
	Value int NOT NULL DEFAULT 0
)
GO

-- Postbuch (001's import): document templates and the register of incoming and outgoing post ---------------------
CREATE TABLE tDocumentTemplate (
	idDocumentTemplate int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	dlKey int NOT NULL,
	dlApplication int NOT NULL,
	dcName nvarchar(100) NULL
)
GO
CREATE TABLE tPostbuch (
	idPostbuch int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	dlInbound bit NOT NULL,
	flDocumentTemplate int NULL,
	dlShippingType int NULL,
	dlClientType int NULL,
	dtDocument datetime NULL,
	dtSentReceived datetime NULL,
	flClient int NOT NULL,
	flResponsibleClerk int NULL,
	flResponsibleOffice int NULL,
	dlAssessmentYear int NULL,
	dcMemo nvarchar(max) NULL,
	flRecordingClerk int NULL,
	CONSTRAINT FK_TPOSTBUCH_DOCUMENTTEMPLATE FOREIGN KEY (flDocumentTemplate) REFERENCES tDocumentTemplate (idDocumentTemplate)
)
GO
