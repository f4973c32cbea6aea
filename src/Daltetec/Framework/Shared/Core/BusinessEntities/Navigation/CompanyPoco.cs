using System;
using Daltetec.Framework.Client.Core.Infrastructure;

namespace Daltetec.Framework.Shared.Core.BusinessEntities.Navigation
{
    /// <summary>A company (client, office …) of the navigation.</summary>
    public class CompanyPoco
    {
        public string Name { get; set; }
        public Guid PersonId { get; set; }
        public int CompanyNumber { get; set; }
        public CompanyType CompanyType { get; set; }
        public bool IsDummyCompany { get; set; }
    }
}

namespace Daltetec.Framework.Shared.Core.BusinessEntities
{
    using Daltetec.Framework.Shared.Core.BusinessEntities.Navigation;

    public static class CompanyPocoExtensions
    {
        /// <summary>The access control category of the company's documents: its company type.</summary>
        public static string GetSecurableCategoryName(this CompanyPoco company)
        {
            return company.CompanyType.ToString();
        }
    }
}
