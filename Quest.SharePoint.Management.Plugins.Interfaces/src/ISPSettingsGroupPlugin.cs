namespace Quest.SharePoint.Management.Plugins.Interfaces
{
    /// <summary>
    /// A settings-group plugin: a class tagged with SPSettingsGroupPluginAttribute, with a public
    /// parameterless constructor, that SPSettingsGroupPluginFactory creates for its group ID.
    /// </summary>
    public interface ISPSettingsGroupPlugin
    {
    }
}
