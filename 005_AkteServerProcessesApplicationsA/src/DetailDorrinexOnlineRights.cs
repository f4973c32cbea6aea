namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
	/// <summary>
	/// Panel for den Abgleich der Online-Rechte (AufgabeDorrinexOnlineRights): it runs for all clients without an executing clerk, so only start, time
	/// window and rhythm are shown.
	/// </summary>
	internal class DetailDorrinexOnlineRights : DetailBase
	{
		public DetailDorrinexOnlineRights(AutoAufgBo bo) : base(bo)
		{
			HideClientsAndLogin();
		}
	}
}
