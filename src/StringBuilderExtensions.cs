/*
 * AppendExtended lets an IAppendable join a builder chain. RemoveLast drops the last character,
 * such as a trailing separator, and leaves an empty builder as it is.
 */
using System.Text;

/// <summary>
/// Save-string helpers.
/// </summary>
public static class StringBuilderExtensions {

    public static StringBuilder AppendExtended(this StringBuilder builder, IAppendable appendable) {
        return appendable.AppendTo(builder);
    }

    public static StringBuilder RemoveLast(this StringBuilder builder) {
        if (builder.Length > 0)
            builder.Length--;
        return builder;
    }
}
