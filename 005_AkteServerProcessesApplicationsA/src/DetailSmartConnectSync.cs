namespace Akte.ServerProcesses.Applications.AutoAufgaben
{
	/// <summary>
	/// Panel for the synchronisation (AufgabeSmartConnectSync): the common fields and the selected
	/// clients.
	/// </summary>
	internal class DetailSmartConnectSync : DetailBase
	{
		public DetailSmartConnectSync(AutoAufgBo bo) : base(bo)
		{
			SaveClientSelection = true;
			groupSpecials.Visible = false;
		}
	}
}
