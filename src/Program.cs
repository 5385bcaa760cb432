/// <summary>
/// Command-line entry that sends the second argument to Crypto's encoder for "enc" or its decoder
/// for "dec", matched case-insensitively, and prints the result or an error text.
/// </summary>
class Program
{
    static void Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.WriteLine("Uso: CryptoTool [enc|dec] <texto>");
            return;
        }

        string command = args[0].ToLower();
        string content = args[1];

        string result = command switch
        {
            "enc" => Crypto.Encrypt(content),
            "dec" => Crypto.Decrypt(content),
            _ => "Comando inválido. Use enc ou dec."
        };

        Console.WriteLine(result);
    }
}
