/*
 * Overrides the framework's default database configuration with a new SrpIniDatabaseSettings
 * object, and renews that override each time the legacy transaction-data path command runs.
 */
using Daltetec.Framework.Client.Core.Infrastructure;
using Daltetec.Framework.Server.Core.DataAccess;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Composite.Presentation.Commands;
using Daltetec.Rewe.Client.Legacy.Common.Helpers;

namespace Daltetec.Rewe.Client.Legacy.Common
{
    public class DatabaseSettingsInitializer
    {
        private static int _Initialized;
        private IServiceLocator _ServiceLocator;

        public DatabaseSettingsInitializer(IServiceLocator serviceLocator)
        {
            _ServiceLocator = serviceLocator;
        }

        public void Initialize()
        {
            // The handler is added to the composite command, so each later execution of it
            // replaces the override. The direct call that follows installs the override once right
            // away, without waiting for the command to fire.
            FrameworkCommands.LegacyTransactionDataPathSet.RegisterCommand(new DelegateCommand<object>(OnLegacyApplicationPathSet));
            OnLegacyApplicationPathSet(null);
        }

        private void OnLegacyApplicationPathSet(object obj)
        {
            // The override is only made when the registered manager is the concrete
            // DatabaseConnectionsManager; any other implementation is left untouched. The command
            // argument is not used.
            DatabaseConnectionsManager dbConnManager = _ServiceLocator.GetInstance<IDatabaseConnectionsManager>() as DatabaseConnectionsManager;
            if (dbConnManager != null)
            {
                dbConnManager.CreateDatabaseConfigurationOverride("Daltetec.Framework.Server.Core.DataAccess.DefaultDatabase", new SrpIniDatabaseSettings());
            }
        }

    }
}
