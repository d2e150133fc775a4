namespace lanvedor.dev.winbase.CodeGenerator;

/// <summary>
/// Collects generated lines; each Indent scope indents the lines written inside it by one tab.
/// </summary>
public class CodeBuffer
{
	List<string> lines = new List<string>();
	int level;

	public void AddLine(string line)
	{
		lines.Add(line == "" ? "" : new string('\t', level) + line);
	}

	public IDisposable Indent()
	{
		level++;
		return new Scope(() => level--);
	}

	public IDisposable Indent(string header)
	{
		return Indent(new List<string> { header });
	}

	/// <summary>
	/// Writes the header lines and an opening brace; disposing writes the closing brace.
	/// </summary>
	public IDisposable Indent(List<string> headerLines)
	{
		headerLines.ForEach(AddLine);
		AddLine("{");
		level++;
		return new Scope(() => { level--; AddLine("}"); });
	}

	public string GetAllLines()
	{
		return string.Join(Environment.NewLine, lines);
	}

	class Scope : IDisposable
	{
		Action onDispose;
		public Scope(Action onDispose) { this.onDispose = onDispose; }
		public void Dispose() { onDispose(); }
	}
}
