/*
 * Empty marker class whose type NewConn passes to OrmFuncs.New_MetaData.
 */
namespace lanvedor.dev.winbase
{
    public class _asm_loader
    {
    }
}
