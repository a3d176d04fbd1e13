/// <summary>
/// Base of the Windows hooks the package installs on its thread.
/// </summary>
internal abstract class HookBase
{
}
