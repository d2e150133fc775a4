/*
 * A public class with no members; nothing in it runs.
 */
namespace lanvedor.dev.core
{
    public class _asm_loader
    {
    }
}
