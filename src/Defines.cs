using System.Runtime.InteropServices;

/// <summary>
/// Defines
/// </summary>
[StructLayout(LayoutKind.Sequential)]
struct Defines
{
	/// <summary>
	///	Module name of interface. 
	/// </summary>
	public const string ModuleName = "COLORI";
}
