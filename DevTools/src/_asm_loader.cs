/*
 * Declares an empty public class with no members.
 */
namespace DevTools
{
    public class _asm_loader
    {
    }
}
