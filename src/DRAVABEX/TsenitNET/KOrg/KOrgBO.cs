namespace DRAVABEX.TsenitNET.KOrg
{
	/// <summary>
	/// Base of the business objects of the KOrg documents.
	/// </summary>
	public class KOrgBO : BusinessObject
	{
		public KOrgBO(Notifier notifier, string connectionString) : base(notifier, connectionString)
		{
		}
	}
}
