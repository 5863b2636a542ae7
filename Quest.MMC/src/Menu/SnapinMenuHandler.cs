/*
 * Defines the callback signature for snap-in menu events.
 */
namespace Quest.MMC.Menu

{
    public delegate void SnapinMenuHandler( object sender, SnapinMenuEventArgs e );
}
