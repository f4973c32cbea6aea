namespace Daltetec.Rewe.Client.Modules.Startup
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ClientUpdateResources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ClientUpdateResources() { }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Daltetec.Rewe.Client.Modules.Startup.ClientUpdateResources", typeof(ClientUpdateResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        internal static string HintCaption
        {
            get
            {
                return ResourceManager.GetString("HintCaption", resourceCulture);
            }
        }
        internal static string HintMessage
        {
            get
            {
                return ResourceManager.GetString("HintMessage", resourceCulture);
            }
        }
        internal static string IgnoreVersion
        {
            get
            {
                return ResourceManager.GetString("IgnoreVersion", resourceCulture);
            }
        }
        internal static string INIFehlt
        {
            get
            {
                return ResourceManager.GetString("INIFehlt", resourceCulture);
            }
        }
        internal static string ININichtErm
        {
            get
            {
                return ResourceManager.GetString("ININichtErm", resourceCulture);
            }
        }
        internal static string RestartCaption
        {
            get
            {
                return ResourceManager.GetString("RestartCaption", resourceCulture);
            }
        }
        internal static string RestartMessage
        {
            get
            {
                return ResourceManager.GetString("RestartMessage", resourceCulture);
            }
        }
        internal static string VersionDifferentMessage
        {
            get
            {
                return ResourceManager.GetString("VersionDifferentMessage", resourceCulture);
            }
        }
        internal static string VersionNotReachedMessage
        {
            get
            {
                return ResourceManager.GetString("VersionNotReachedMessage", resourceCulture);
            }
        }
    }
}
