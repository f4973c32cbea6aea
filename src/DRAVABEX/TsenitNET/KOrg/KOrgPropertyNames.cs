namespace DRAVABEX.TsenitNET.KOrg
{
	/// <summary>
	/// Properties that the container sets on a KOrg document (its filters).
	/// </summary>
	public enum KOrgPropertyNames
	{
		ResponsibleOffice,
		ResponsibleClerk,
		ResponsiblePartner,
		AssociatedPersonType,
		AssociatedPerson
	}
}
