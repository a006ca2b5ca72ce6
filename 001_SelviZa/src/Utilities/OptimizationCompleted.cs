/*
 * Signature for handlers that take the sender and OptimizationCompelteEventArgs.
 */
namespace SelviZa.Utilities
{
    public delegate void OptimizationCompelteEventHandler( object sender, OptimizationCompelteEventArgs e );
}
