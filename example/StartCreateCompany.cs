using System;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Rewe.Client.Modules.Startup;
using Daltetec.Rewe.Shared.Core.Allgemein;

// Host.exe CreateCompany Company|Office|Company,Office [denied]: the shell's part for 008's "create
// company or office": a service locator with the licence server on the ILicensingService channel and
// the shell's access control (it allows, or refuses with "denied"), then CreateNew with the templates;
// prints the message resource key of each error that comes back, and the result.
static class StartCreateCompany
{
    public static int Run(string[] args)
    {
        if (args.Length == 0 || !Enum.TryParse(args[0], out AvailabeTemplate templates))
        {
            Console.Error.WriteLine("usage: Host.exe CreateCompany Company|Office|Company,Office [denied]");
            return 2;
        }
        ServiceLocatorContainer serviceLocator = new ServiceLocatorContainer();
        serviceLocator.RegisterInstance<ILicensingService>(new LicenseServer.LicensingService());
        serviceLocator.RegisterInstance<IAccessControlCmc>(new AccessControl(args.Length < 2 || args[1] != "denied"));
        bool created = new CompanyMasterData(serviceLocator).CreateNew(templates, errors =>
        {
            foreach (ErrorResource error in errors)
            {
                Console.WriteLine(error.MessageResourceKey);
            }
        });
        Console.WriteLine("CreateNew: " + created);
        return created ? 0 : 1;
    }

    /// <summary>
    /// The shell's access control: one answer for every function.
    /// </summary>
    class AccessControl : IAccessControlCmc
    {
        readonly bool _allowed;

        public AccessControl(bool allowed)
        {
            _allowed = allowed;
        }

        public bool IsAccessAllowed(IAccessControlPrincipal principal, AccessControlPermissions requestedPermissions, string securableCategoryName, Guid securableId, string functionCategoryName, Guid functionId)
        {
            return _allowed;
        }
    }
}
