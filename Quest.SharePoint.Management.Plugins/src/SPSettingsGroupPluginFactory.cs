/*
 * Creates a settings-group plugin object from one of two plugin libraries: the console library
 * under the console install path, or the agent library under the agent's InstallPath setting.
 * CreateSPSettingsGroupPlugin first sets up a named logger with its log file if that logger is not
 * yet initialized, then loads the library from its full path. It scans the library's types for the
 * first one whose SPSettingsGroupPluginAttribute ID matches the requested group and creates an
 * instance of it. CurrentDomain_AssemblyResolve is subscribed before loading so the library's own
 * references can be found on disk.
 */
using System;
using System.Text;
using System.Reflection;
using System.IO;
using System.Data;
using System.Xml.XPath;
using Quest.SharePoint.Management.Plugins;
using Quest.SharePoint.Management.Plugins.Interfaces;

namespace Quest.SharePoint.Management.Plugins
{
    /// <summary>
    /// Chooses which plugin library, install path and log file CreateSPSettingsGroupPlugin uses.
    /// </summary>
    public enum PluginType
    {
        ForAgent,
        ForConsole
    }

    public class SPSettingsGroupPluginFactory
    {

        /// <summary>
        /// Returns null when no type in the library carries a matching ID, or when pluginType is
        /// neither enum value; load and scan failures surface as exceptions with localized
        /// messages.
        /// </summary>
        public static ISPSettingsGroupPlugin CreateSPSettingsGroupPlugin(string groupID,PluginType pluginType)
        {
            ISPSettingsGroupPlugin plugin = null;
            // Assembly.LoadFile does not probe the plugin's folder for its dependencies, so this
            // handler must be subscribed before GetTypes, which can need those references.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            Assembly assm;
            switch (pluginType)
            {
                case PluginType.ForConsole:
                    string fileName = string.Format("Quest.SharePoint.Management.Console.SPSettingsGroupPlugins.dll");
                    // The logger is looked up by name and initialized only once, so later calls
                    // reuse the file chosen here.
                    PinaColada.Utils.ILogger logger = PinaColada.Utils.Logger.Instances("Quest.SharePoint.Management.Console.SPSettingsGroupPlugins");
                    if (logger != null)
                    {
                        if (!logger.IsLoggerInited)
                        {
                            string logFile = Path.Combine(PinaColada.Utils.SystemHelper.ConsoleInstallPath, string.Format(@"ConfigSetEditor.log"));
                            logger.Init(logFile, PinaColada.Utils.SeverityEnum.Verbose);
                        }
                    }
                    try
                    {
                        string filePath = Path.Combine(PinaColada.Utils.SystemHelper.ConsoleInstallPath, fileName);
                        logger.LogInfo(string.Format(PinaColada.Utils.Language.GetString("INFO_SPSETTINGSGROUPPLUGINFACTORY_LOAD_ASSEMBLY"), fileName), PinaColada.Utils.SeverityEnum.Verbose);
                        // LoadFile needs an absolute path, which is why the file name is joined to
                        // the install directory first.
                        assm = Assembly.LoadFile(filePath);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(string.Format(PinaColada.Utils.Language.GetString("ERR_SPSETTINGSGROUPPLUGINFACTORY_LOAD_ASSEMBLY"), fileName, ex));
                    }
                    try
                    {
                        logger.LogInfo(string.Format(PinaColada.Utils.Language.GetString("INFO_SPSETTINGSGROUPPLUGINFACTORY_ENUMTYPE"), fileName, groupID),
                                        PinaColada.Utils.SeverityEnum.Verbose);
                        // GetTypes throws if a referenced assembly cannot be resolved; that
                        // failure is wrapped below with the original as inner exception.
                        Type[] typeList = assm.GetTypes();
                        foreach (Type type in typeList)
                        {
                            SPSettingsGroupPluginAttribute[] settingGroupAttribute =
                                (SPSettingsGroupPluginAttribute[])type.GetCustomAttributes(typeof(SPSettingsGroupPluginAttribute), false);
                            // Only directly declared attributes count, and only the first one's ID
                            // is compared, ignoring case, so a groupID of "security" matches an ID
                            // of "SECURITY". The first matching type in GetTypes order wins.
                            if ((settingGroupAttribute.Length > 0) && string.Compare(groupID, settingGroupAttribute[0].ID, true) == 0)
                            {
                                // Needs a public parameterless constructor; if the matched type
                                // does not implement ISPSettingsGroupPlugin, the cast throws and
                                // the catch below wraps it.
                                plugin = (ISPSettingsGroupPlugin)Activator.CreateInstance(type);
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(string.Format(PinaColada.Utils.Language.GetString("INFO_SPSETTINGSGROUPPLUGINFACTORY_ENUMTYPE"), fileName, groupID), ex);
                    }
                    break;
                // Follows the console branch step for step, but takes its directory from the agent
                // settings' InstallPath entry.
                case PluginType.ForAgent:
                    fileName = string.Format("Quest.SharePoint.Management.Agent.SPSettingsGroupPlugins.dll");
                    logger = PinaColada.Utils.Logger.Instances("Quest.SharePoint.Management.Agent.SPSettingsGroupPlugins");
                    if (logger != null)
                    {
                        if (!logger.IsLoggerInited)
                        {
                            // The agent writes its log beside its own install, separate from the
                            // console's log.
                            string logFile = Path.Combine(PinaColada.Utils.SystemHelper.ConfigSetAgentSettings["InstallPath"].ToString(), string.Format(@"ConfigSetAgent.log"));
                            logger.Init(logFile, PinaColada.Utils.SeverityEnum.Verbose);
                        }
                    }
                    try
                    {
                        string filePath = Path.Combine(PinaColada.Utils.SystemHelper.ConfigSetAgentSettings["InstallPath"].ToString(), fileName);
                        logger.LogInfo(string.Format(PinaColada.Utils.Language.GetString("INFO_SPSETTINGSGROUPPLUGINFACTORY_LOAD_ASSEMBLY"), fileName), PinaColada.Utils.SeverityEnum.Verbose);
                        assm = Assembly.LoadFile(filePath);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(string.Format(PinaColada.Utils.Language.GetString("ERR_SPSETTINGSGROUPPLUGINFACTORY_LOAD_ASSEMBLY"), fileName, ex));
                    }
                    try
                    {
                        logger.LogInfo(string.Format(PinaColada.Utils.Language.GetString("INFO_SPSETTINGSGROUPPLUGINFACTORY_ENUMTYPE"), fileName, groupID), 
                                        PinaColada.Utils.SeverityEnum.Verbose);
                        Type[] typeList = assm.GetTypes();
                        foreach (Type type in typeList)
                        {
                            SPSettingsGroupPluginAttribute[] settingGroupAttribute =
                                (SPSettingsGroupPluginAttribute[])type.GetCustomAttributes(typeof(SPSettingsGroupPluginAttribute), false);
                            if ((settingGroupAttribute.Length > 0) && string.Compare(groupID, settingGroupAttribute[0].ID, true) == 0)
                            {
                                plugin = (ISPSettingsGroupPlugin)Activator.CreateInstance(type);
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(string.Format(PinaColada.Utils.Language.GetString("INFO_SPSETTINGSGROUPPLUGINFACTORY_ENUMTYPE"), fileName, groupID), ex);
                    }
                    break;


            }
            // Still null if the scan found no matching attribute.
            return plugin;
        }

        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string name = args.Name;
            string[] components = name.Split(new char[] { ',' });
            string dllNeed = components[0] + ".dll";
            string dllPath = PinaColada.Utils.SystemHelper.ConsoleInstallPath;
            // The console install path is tried first; the agent's InstallPath is used only when
            // the console path is null.
            if (dllPath == null)
                dllPath = (string)PinaColada.Utils.SystemHelper.ConfigSetAgentSettings["InstallPath"];
            // Only dependencies that sit beside the plugin library are loaded here; any other
            // name is left to the default resolution.
            string dllFile = Path.Combine(dllPath, dllNeed);
            if (!File.Exists(dllFile))
                return null;
            // Loads the dependency from its full path, the same way the plugin library itself was
            // loaded.
            return Assembly.LoadFile(dllFile);
        }
    }
}
