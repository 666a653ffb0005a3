// Stand-in for SRDebugger (an in-game debug panel plugin): only the SROptionsPropertyChanged delegate that SROptions.cs uses.
namespace SRDebugger
{
    public delegate void SROptionsPropertyChanged(object sender, string propertyName);
}
