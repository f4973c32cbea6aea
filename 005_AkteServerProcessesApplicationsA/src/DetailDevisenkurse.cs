namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
	/// <summary>
	/// Panel for den Import der Devisenkurse (AufgabeDevisenkursImport): it runs for all clients without an executing clerk, so only start, time
	/// window and rhythm are shown.
	/// </summary>
	internal class DetailDevisenkurse : DetailBase
	{
		public DetailDevisenkurse(AutoAufgBo bo) : base(bo)
		{
			HideClientsAndLogin();
		}
	}
}
