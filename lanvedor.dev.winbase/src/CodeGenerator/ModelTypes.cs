/*
 * Three model kinds, T, V and M, declared in the code generator namespace.
 */
namespace lanvedor.dev.winbase.CodeGenerator;

public enum ModelTypes { T, V, M }
