/*
 * Hands out process-wide, lazily created configuration stores; each is built on its first request
 * inside a lock and returned unchanged afterwards. Creation formats
 * SystemHelper.CurrentDataStorageProvider into a provider assembly file name and loads that file
 * with Assembly.LoadFile, from either SystemHelper.ConsoleInstallPath or this assembly's own
 * directory. It then finds a type by formatted name, ignoring case, and instantiates it with
 * Activator.CreateInstance. The migration store is a local adapter that defers loading until a
 * view is requested, and the reporting store is a local wrapper class. A resolver hooked onto
 * AppDomain.AssemblyResolve looks for missing dependencies next to this assembly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Quest.PinaColada.Utils;

namespace Quest.PinaColada.ConfigurationStorage
{
    #region configuration store for migration

    /// <summary>
    /// Creates its manager and agent implementations on first request and keeps each in a static
    /// field, so every adapter instance shares the same two objects.
    /// </summary>
    internal class ConfigurationStoreAdapter : IMigrationConfigurationStore
    {
        /// <summary>
        /// There are separate locks for the two views, so building one does not wait for the other.
        /// </summary>
        private static object s_lockManagerFlag = new object();
        private static object s_lockAgentsFlag = new object();

        private static IMigrationConfigurationStoreForManager s_instanceManager = null;
        private static IMigrationConfigurationStoreForAgents s_instanceAgents = null;

        /// <summary>
        /// The {0} placeholder in the file and type name templates is filled with
        /// SystemHelper.CurrentDataStorageProvider, so the provider assembly and both type names
        /// must follow this pattern.
        /// </summary>
        private static string s_AssemblyName = "Quest.SharePoint.DataProvider.{0}.dll";
        private static string s_TypeNameForManager = "Quest.SharePoint.DataProvider.{0}.ConfigurationStoreAdapterForManager";
        private static string s_TypeNameForAgent = "Quest.SharePoint.DataProvider.{0}.ConfigurationStoreAdapterForAgents";

        /// <summary>
        /// Written only by the manager path; the agent path uses locals instead.
        /// </summary>
        private static Assembly s_CfgStoreAssembly = null;
        private static Type s_CfgStoreType = null;

        internal ConfigurationStoreAdapter()
        { }

        #region IMigrationConfigurationStore
        IMigrationConfigurationStoreForManager IMigrationConfigurationStore.GetConfigurationStoreForManager()
        {
            // Both the null check and the creation sit inside the lock, so concurrent first calls
            // create one instance; the lock is still taken on every call after creation.
            lock (s_lockManagerFlag)
            {
                if (s_instanceManager == null)
                {
                    s_CfgStoreAssembly = Assembly.LoadFile(Path.Combine(SystemHelper.ConsoleInstallPath, string.Format(s_AssemblyName, SystemHelper.CurrentDataStorageProvider)));
                    // With throwOnError and ignoreCase both true, GetType throws if the type is
                    // absent and matches the name without regard to case. The cast below throws if
                    // the type does not implement the interface. If any step throws,
                    // s_instanceManager stays null and the next call retries.
                    s_CfgStoreType = s_CfgStoreAssembly.GetType(String.Format(s_TypeNameForManager, SystemHelper.CurrentDataStorageProvider), true, true);

                    // Activator.CreateInstance needs a public parameterless constructor on the
                    // provider type.
                    s_instanceManager = (IMigrationConfigurationStoreForManager)Activator.CreateInstance(s_CfgStoreType);
                }
            }
            return s_instanceManager;
        }

        IMigrationConfigurationStoreForAgents IMigrationConfigurationStore.GetConfigurationStoreForAgent()
        {
            lock (s_lockAgentsFlag)
            {
                if (s_instanceAgents == null)
                {
                    // Follows the same loading sequence as the manager path, but holds the
                    // assembly and type in locals, so the shared static fields are left untouched.
                    Assembly cfgStoreAssembly = Assembly.LoadFile(Path.Combine(SystemHelper.ConsoleInstallPath, string.Format(s_AssemblyName, SystemHelper.CurrentDataStorageProvider)));
                    Type cfgStoreType = cfgStoreAssembly.GetType(String.Format(s_TypeNameForAgent, SystemHelper.CurrentDataStorageProvider), true, true);

                    s_instanceAgents = (IMigrationConfigurationStoreForAgents)Activator.CreateInstance(cfgStoreType);
                }
            }
            return s_instanceAgents;
        }
        #endregion
    }
    #endregion

    #region main configuration stores
    /// <summary>
    /// Static-only factory; the private constructor stops instances from being created.
    /// </summary>
    [ComVisible(false)]
    public class ConfigurationStores
    {
        /// <summary>
        /// One lock serves all four getters, so creating any one store blocks the others until it
        /// finishes.
        /// </summary>
        private static object m_lockFlag = new object();

        private static IMigrationConfigurationStore m_MigartionInstance = null;

        private static string s_AssemblyName = "Quest.SharePoint.DataProvider.{0}.dll";

        private static IEnterpriseSharePointConfigurationStore m_EnterpriseInstance = null;
        private static IReportingConfigurationStore m_ReportingInstance = null;
        private static ISharePointManagementConfigurationStore m_ManagementInstance = null;

        /// <summary>
        /// Overwritten by whichever getter last loaded a provider.
        /// </summary>
        private static Assembly s_CfgStoreAssembly = null;
        private static Type s_CfgStoreType = null;
        private ConfigurationStores() { }

        public static IMigrationConfigurationStore GetInstanceForMigrationActivity()
        {
            lock (m_lockFlag)
            {
                if (m_MigartionInstance == null)
                {
                    // Building the adapter loads nothing; the provider assembly is only opened
                    // when a view is requested from it.
                    m_MigartionInstance = new ConfigurationStoreAdapter();
                }
            }
            return m_MigartionInstance;
        }

        public static IEnterpriseSharePointConfigurationStore GetInstanceForEnterpriseSharePointActivity()
        {
            lock (m_lockFlag)
            {
                if (m_EnterpriseInstance == null)
                {
                    // The resolver is hooked before LoadFile so that dependencies of the provider
                    // can be found beside this assembly; it sits inside the null check, so calls
                    // that find the instance already built do not add it again.
                    AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
                    // The provider is loaded from ConsoleInstallPath here, while the resolver
                    // searches the executing assembly's directory.
                    s_CfgStoreAssembly = Assembly.LoadFile(Path.Combine(SystemHelper.ConsoleInstallPath, string.Format(s_AssemblyName, SystemHelper.CurrentDataStorageProvider)));
                    s_CfgStoreType = s_CfgStoreAssembly.GetType(string.Format("Quest.SharePoint.DataProvider.{0}.EnterpriseSharePointConfigurationStoreAdapter", SystemHelper.CurrentDataStorageProvider), true, true);

                    m_EnterpriseInstance = (IEnterpriseSharePointConfigurationStore)Activator.CreateInstance(s_CfgStoreType);
                }
            }
            return m_EnterpriseInstance;
        }

        public static IReportingConfigurationStore GetInstanceForReportingActivity()
        {
            lock (m_lockFlag)
            {
                if (m_ReportingInstance == null)
                {
                    // Loads the provider assembly from ConsoleInstallPath; the
                    // ReportingConfigurationStore constructor then loads and instantiates its own
                    // provider type from this assembly's directory.
                    s_CfgStoreAssembly = Assembly.LoadFile(Path.Combine(SystemHelper.ConsoleInstallPath, string.Format(s_AssemblyName, SystemHelper.CurrentDataStorageProvider)));
                    m_ReportingInstance = new ReportingConfigurationStore();
                }
            }
            return m_ReportingInstance;
        }

        public static ISharePointManagementConfigurationStore GetInstanceForSharePointManagementActivity()
        {
            lock (m_lockFlag)
            {
                if (m_ManagementInstance == null)
                {
                    // This store takes the provider assembly from the executing assembly's
                    // directory rather than ConsoleInstallPath, and this getter does not hook the
                    // resolver.
                    FileInfo thisFileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
                    String thisDirectory = thisFileInfo.Directory.FullName;
                    s_CfgStoreAssembly = Assembly.LoadFile(Path.Combine(thisDirectory, string.Format(s_AssemblyName, SystemHelper.CurrentDataStorageProvider)));
                    s_CfgStoreType = s_CfgStoreAssembly.GetType(string.Format("Quest.SharePoint.DataProvider.{0}.SharePointManagementConfigurationStore", SystemHelper.CurrentDataStorageProvider), true, true);

                    m_ManagementInstance = (ISharePointManagementConfigurationStore)Activator.CreateInstance(s_CfgStoreType);
                }
            }
            return m_ManagementInstance;
        }

        /// <summary>
        /// Maps a requested assembly's display name to a file beside this assembly. It takes the
        /// text before the first comma and appends .dll, so "Foo, Version=..., Culture=neutral"
        /// becomes Foo.dll, and version, culture and key are ignored. ReportingConfigurationStore
        /// also hooks this handler.
        /// </summary>
        internal static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {

            var assemblyName = args.Name;
            var firstPart = assemblyName.Split(',');
            var assemblyPath = firstPart[0] + ".dll";
            var thisFileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
            var thisDirectory = thisFileInfo.Directory.FullName;
            // Returns null if the file is missing, so that other resolution can proceed.
            var fullPath = Path.Combine(thisDirectory, assemblyPath);
            if (!File.Exists(fullPath))
                return null;
            // LoadFile gets the full path, so the file is loaded from this directory whatever the
            // probing paths are.
            return Assembly.LoadFile(fullPath);
        }

    }
    #endregion

    /// <summary>
    /// A public, COM-hidden class with no members beyond its parameterless constructor.
    /// </summary>
    [ComVisible(false)]
    public class PinaColada_NUnit_ConfiguratorStore
    {
        public PinaColada_NUnit_ConfiguratorStore()
        { }
    }
}
