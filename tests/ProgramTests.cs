/*
 * Runs the program end to end by invoking its assembly entry point through reflection and
 * capturing console output. Tests cover an enc/dec round trip, usage and command errors, rejected
 * malformed tokens and the order in which decoded chunks are joined.
 */
using System.Reflection;
using System.Text;
using Xunit;

public class ProgramTests
{
    private static string Base64(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

    private static string Run(params string[] args)
    {
        var output = new StringWriter();
        // Redirecting Console to a fresh writer means each call returns only its own output.
        Console.SetOut(output);
        // Exceptions raised inside the entry point surface wrapped in TargetInvocationException.
        typeof(Crypto).Assembly.EntryPoint!.Invoke(null, new object[] { args });
        return output.ToString().TrimEnd();
    }

    [Theory]
    [InlineData("Olá, ação em vários pedaços!")]
    [InlineData("abc|")]
    [InlineData("")]
    public void EncThenDecGivesTextBack(string text)
    {
        var token = Run("ENC", text);
        // Passing ENC and then dec shows that commands are matched regardless of case.
        Assert.Equal(text, Run("dec", token));
    }

    [Fact]
    public void TooFewArgumentsPrintUsage()
    {
        Assert.Equal("Uso: CryptoTool [enc|dec] <texto>", Run("enc"));
    }

    [Fact]
    public void UnknownCommandIsRejected()
    {
        Assert.Equal("Comando inválido. Use enc ou dec.", Run("xyz", "texto"));
    }

    [Theory]
    [InlineData("MQ==fA==Mg==", "Formato inválido [1]!")]
    [InlineData("Mg==fA==YQ==fA==MQ==", "Formato inválido [2]!")]
    public void DecRejectsBadToken(string inner, string message)
    {
        // Each malformed inner string gets one more Base64 layer before being passed to dec.
        var error = Assert.Throws<TargetInvocationException>(() => Run("dec", Base64(inner)));
        Assert.Equal(message, error.InnerException!.Message);
    }

    [Fact]
    public void DecMovesLastChunkFirst()
    {
        Assert.Equal("abcdefgh", Run("dec", Base64("MQ==fA==ZGVmfA==Z2g=fA==YWJjfA==MQ==")));
    }
}
