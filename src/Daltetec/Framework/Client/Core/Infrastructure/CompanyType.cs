/*
 * Declares the four kinds of company the client infrastructure distinguishes.
 */
namespace Daltetec.Framework.Client.Core.Infrastructure
{
    public enum CompanyType
    {
        Direct,
        Bca,
        Company,
        Office
    }
}
