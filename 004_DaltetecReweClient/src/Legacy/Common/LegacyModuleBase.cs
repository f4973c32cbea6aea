using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Client.Core.Infrastructure;
using Daltetec.Framework.Server.Core.DataAccess;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Rewe.Client.Legacy.AccessControl.Interop;
using Daltetec.Rewe.Client.Legacy.Common.Helpers;
using Daltetec.Rewe.Client.Legacy.Common.Services;
using srvBRRechte;

namespace Daltetec.Rewe.Client.Legacy.Common
{
	/// <summary>
	/// Abstract base class of a <see cref="IModule"/> implementation used by the ClientModules
	/// </summary>
	public abstract class LegacyModuleBase : IModule
	{
		/// <summary>
		/// Determines if this instance of the legacy Display module is initialized.
		/// </summary>
		private static int _Initialized;

		/// <summary>
		/// The Name of the module. This is used to register types with this suffix. Register types with this suffix allow loose coupling of projects.
		/// </summary>
		public abstract string ModuleName { get; }

		/// <summary>
		///	Provides access to the service locator for dependency injection and the shell assembly.
		/// </summary>
		protected IServiceLocator ServiceLocator { get; private set; }

		/// <summary>
		/// Creates a new instance of the <see cref="LegacyModuleBase"/> with the specified parameters
		/// </summary>
		/// <param name="serviceLocator">
		/// The service locator that is used to register this module's types. Each module has its own unique container, but all containers 
		/// can resolve objects also registered on the shell container
		/// </param>
		protected LegacyModuleBase(IServiceLocator serviceLocator)
		{
			ServiceLocator = serviceLocator;
		}

		/// <summary>
		/// Initializes the object
		/// </summary>
		/// <remarks>
		/// Called by the ModuleInitializer after all referenced modules have been loaded and the shell is available.
		///	</remarks>
		public virtual void Initialize()
		{
			// Initialize legacy things needed in every legacy client module. This must be done only once.

			// Determines if initialization really had to be done in this call
			if (System.Threading.Interlocked.Exchange(ref _Initialized, 1) == 0)
			{
				// Legacy Data Access: register the database connection types and initialize the database settings.
				ServiceLocator.RegisterType<IDatabaseConnection, SqlDatabaseConnection>(SqlDatabaseConnection.ProviderFamily);
				// The Interlocked exchange above lets this block run once per process across all
				// derived modules, even when Initialize calls run at the same time. The flag is
				// set before registering, so a failure here is not retried by a later module.
				ServiceLocator.RegisterType<IDatabaseConnectionsManager, DatabaseConnectionsManager>(Daltetec.Framework.Shared.Core.SharedFunctions.ContainerExtensions.LifetimePolicy.ContainerControlled);
				ServiceLocator.RegisterType<DatabaseSettingsInitializer, DatabaseSettingsInitializer>(Daltetec.Framework.Shared.Core.SharedFunctions.ContainerExtensions.LifetimePolicy.ContainerControlled);
				// Resolved after its registration above. Being container-controlled, the instance
				// initialized here is the one later resolves return.
				ServiceLocator.GetInstance<DatabaseSettingsInitializer>().Initialize();
			}

			// Register legacy print view and view model
			ServiceLocator.RegisterType<IView, LegacyPrintView>(ModuleName + "Print");
			// Keys are ModuleName + "Print", e.g. "Kasse" gives "KassePrint", so each module's
			// print types sit side by side. Unlike the block above, this runs on every Initialize
			// call.
			ServiceLocator.RegisterType<IViewModel, LegacyPrintViewModel>(ModuleName + "Print");

			// Register ComInstance Helpers
			ServiceLocator.RegisterType<SingleComInstance<Interop.srvBRGlobal.BRGlobalClassClass>, SingleComInstance<Interop.srvBRGlobal.BRGlobalClassClass>>(Daltetec.Framework.Shared.Core.SharedFunctions.ContainerExtensions.LifetimePolicy.ContainerControlled);
			ServiceLocator.RegisterType<SingleComInstance<Interop.srvBS.BSGlobalClassClass>, SingleComInstance<Interop.srvBS.BSGlobalClassClass>>(Daltetec.Framework.Shared.Core.SharedFunctions.ContainerExtensions.LifetimePolicy.ContainerControlled);
			// BRRechte instances are tied to the "RibbonWindowRegion" service scope instead of one
			// container-wide instance like the two above.
			ServiceLocator.RegisterTypeForServiceScope<MultipleComInstance<BRRechteClassClass>, MultipleComInstance<BRRechteClassClass>>("RibbonWindowRegion", Daltetec.Framework.Shared.Core.SharedFunctions.ContainerExtensions.LifetimePolicy.ContainerControlled);

			// AccessControl
			ServiceLocator.RegisterType<IAccessControl, AccessControl.Interop.AccessControl>(Daltetec.Framework.Shared.Core.SharedFunctions.ContainerExtensions.LifetimePolicy.ContainerControlled);
			// AccessControl must be registered before this resolve. InitUserRights then runs on
			// each module's Initialize, not just once.
			ServiceLocator.GetInstance<IAccessControl>().Initialize();
			// Setzt die Zugriffsrechte in BRRechte (Aus der Zeiterfassung)
			UserRightsService.InitUserRights(ServiceLocator.GetInstance<VersionPoco>());

			// Register events. 
			FrameworkCommands.LegacyTransactionDataPathSet.RegisterCommand(new DelegateCommand<object>(OnLegacyApplicationPathSet));

			ServiceLocator.GetInstance<ILocalizedResourceProvider>().RegisterResources(typeof(LegacyResources));
		}

		/// <summary>
		/// Aktualisiert die Zugriffsrechte in BRRechte (Aus der Zeiterfassung),
		/// wenn sich der Anwendungspfad für die Legacy-Transaktionen ändert.
		/// </summary>
		/// <param name="o">Application path</param>
		private void OnLegacyApplicationPathSet(object o)
		{
			// The path passed in o is not used; rights are reloaded from the current VersionPoco.
			// Every module's Initialize registers its own handler, so one path change runs this
			// once per loaded module.
			UserRightsService.InitUserRights(ServiceLocator.GetInstance<VersionPoco>());
		}
	}
}
