namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
	/// <summary>
	/// Panel for das Löschen alter Portalnachrichten (AufgabePortalnachrichtenLoeschen): it runs for all clients without an executing clerk, so only start, time
	/// window and rhythm are shown.
	/// </summary>
	internal class DetailPortalnachrichtenLoeschen : DetailBase
	{
		public DetailPortalnachrichtenLoeschen(AutoAufgBo bo) : base(bo)
		{
			HideClientsAndLogin();
		}
	}
}
