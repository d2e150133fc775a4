/*
 * Holds six on/off options, all off by default, named after kinds of generated code.
 */
namespace lanvedor.dev.winbase.CodeGenerator;

public class GenCodeOps
{
	public bool Models = false;
	public bool Perms = false;
	public bool Lists = false;
	public bool Progs = false;
	public bool Nmrts = false;
	public bool Prms = false;
}
