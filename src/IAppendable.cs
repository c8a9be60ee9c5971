using System.Text;

/// <summary>
/// Writes its save text into a shared builder.
/// </summary>
public interface IAppendable
{
    StringBuilder AppendTo(StringBuilder builder);
}
