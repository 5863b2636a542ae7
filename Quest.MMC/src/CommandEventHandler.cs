namespace Quest.MMC
{
	/// <summary>
	/// Handler for commands raised by a primary snap-in.
	/// </summary>
	public delegate void CommandEventHandler(object sender, CommandEventArguments args);
}
