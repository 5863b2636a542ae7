namespace Quest.SharePoint.Reporting.UI.Pages
{
    /// <summary>
    /// The collector page as the mediator and the validators see it: the collector that runs the
    /// job and the account it runs under.
    /// </summary>
    public interface IDataCollector
    {
        /// <summary>
        /// Write-only; fills the list of collectors to choose from.
        /// </summary>
        Collectors Collectors { set; }
        ICollector SelectedCollector { get; set; }
        bool UseDefaultAccount { get; set; }
        string UserName { get; set; }
        string Password { get; set; }
        string Domain { get; set; }
        bool PasswordConfirmed { get; }
        /// <summary>
        /// True when the task scheduler of the selected collector can be reached.
        /// </summary>
        bool Connect { get; }
        bool Changed { get; }
    }
}
