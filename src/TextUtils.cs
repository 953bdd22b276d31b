/// <summary>
/// Returns true for null or "", while text made only of whitespace counts as non-empty.
/// </summary>
public class TextUtils {
    public static bool isEmpty(string text) {
        return text == null || "".Equals(text);
    }
}
