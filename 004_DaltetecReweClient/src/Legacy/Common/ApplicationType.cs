/*
 * Defines an enum naming four application kinds in the legacy code.
 */
namespace Daltetec.Rewe.Client.Legacy.Common
{
	public enum ApplicationType{Neo, Vb6, Tampa, TsenitNet};
}
