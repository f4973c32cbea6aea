// The files name the service locator of CommonServiceLocator 1.x (Microsoft.Practices.ServiceLocation);
// the package served is 2.0.5, which holds it in namespace CommonServiceLocator.
global using IServiceLocator = CommonServiceLocator.IServiceLocator;
