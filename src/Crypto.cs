/*
 * Converts text to a layered Base64 form and back. Encrypt splits the input's Base64 into
 * four-character chunks, moves the first chunk to the end, places the chunks between two Base64
 * Unix-second timestamps joined by the encoded delimiter, and Base64-encodes the whole string
 * again. Decrypt reverses these steps, and throws when there are too few parts or the start
 * timestamp is later than the end one.
 */
using System.Text;

public class Crypto
{
    private const string Delimiter = "|";

    public static string Encrypt(string input)
    {
        var currentTimestamp = Convert.ToBase64String(Encoding.UTF8.GetBytes(DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString()));
        var delimiterBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(Delimiter));
        var base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(input));

        // Base64 length is always a multiple of four, so every chunk is full. For example, "hello"
        // gives "aGVsbG8=", which splits into "aGVs" and "bG8=" and is rotated to "bG8=", "aGVs".
        var chunks = base64
            .Select((c, i) => i % 4 == 0 ? base64.Substring(i, Math.Min(4, base64.Length - i)) : null)
            .Where(w => w != null)
            .ToArray();

        // rotate: put first chunk last
        var rotatedChunks = new List<string>();
        rotatedChunks.AddRange(chunks.Skip(1));
        rotatedChunks.AddRange(chunks.Take(1));

        var currentFinalTimestamp = Convert.ToBase64String(Encoding.UTF8.GetBytes(DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString()));

        var concatenated = $"{currentTimestamp}{delimiterBase64}{string.Join(delimiterBase64, rotatedChunks)}{delimiterBase64}{currentFinalTimestamp}";

        return Convert.ToBase64String(Encoding.UTF8.GetBytes(concatenated));
    }

    public static string Decrypt(string encrypted)
    {
        var delimiterBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(Delimiter));

        encrypted = Encoding.UTF8.GetString(Convert.FromBase64String(encrypted));

        // A chunk equal to the encoded delimiter produces three delimiters in a row. The middle
        // one becomes the raw delimiter, which Base64 never contains, so the split keeps it as a
        // chunk and the final Replace turns it back.
        var chunks = encrypted.Replace(delimiterBase64 + delimiterBase64 + delimiterBase64, delimiterBase64 + Delimiter + delimiterBase64).Split(delimiterBase64);

        if (chunks.Length < 3)
        {
            throw new Exception("Formato inválido [1]!");
        }

        var firstChunk = chunks[0];

        var startTime = DateTimeOffset.FromUnixTimeSeconds(long.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(firstChunk)))).UtcDateTime;

        var lastChunk = chunks[chunks.Length - 1];

        var endTime = DateTimeOffset.FromUnixTimeSeconds(long.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(lastChunk)))).UtcDateTime;

        if (startTime > endTime)
        {
            throw new Exception("Formato inválido [2]!");
        }

        // Drops both timestamps. Empty input leaves one empty chunk, which decodes to an empty
        // string.
        var actualChunks = chunks.Skip(1).Take(chunks.Length - 2).ToArray();

        // Restore rotation: last chunk becomes first again
        var restoredChunks = new List<string>();
        restoredChunks.AddRange(actualChunks.Skip(actualChunks.Length - 1));
        restoredChunks.AddRange(actualChunks.Take(actualChunks.Length - 1));

        var finalValue = string.Join("", restoredChunks).Replace(Delimiter, delimiterBase64);

        return Encoding.UTF8.GetString(Convert.FromBase64String(finalValue));
    }
}
