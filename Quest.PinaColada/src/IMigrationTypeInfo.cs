namespace Quest.PinaColada
{
    /// <summary>
    /// Summary description for IMigrationTypeInfo.
    /// </summary>
    public interface IMigrationTypeInfo
    {
        // @ ID
        string ID {get; set;}

        // @ Name
        string Name {get; set;}

        // @ Description
        string Description {get; set;}
    }
}
